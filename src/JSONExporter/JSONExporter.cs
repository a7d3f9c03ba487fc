using System;

using System.Collections.Generic;
using SolidWorks.Interop.sldworks;



namespace JSONExporter
{
	/// <summary>
	/// Data shape for a motion or force function, serialised as JSON. Which fields carry meaning
	/// depends on type; function nests one level and segments holds the pieces of a piecewise
	/// function.
	/// </summary>
	public class Function
	{
		public String type;
		public Double constant;
		public Double initialvalue;
		public Double slope;
		public Double displacementammount;
		public Double motionduration;
		public List<Double> Cs;
		public Double amplitude;
		public Double phase;
		public Double frequency;
		public Function function;
		public Double C0;
		public Double x1;
		public Double x2;
		public List<Function> segments;
		public Boolean continuous;
		public Boolean firstderivativecontinuous;
		public Boolean secondderivativecontinuous;
	}

	public class Vector
	{
		public Double x;
		public Double y;
		public Double z;
	}

	public class Quaternion
	{
		public Double x;
		public Double y;
		public Double z;
		public Double w;
	}

	public class InertiaTensor
	{
		public Double Ixx;            // the component Ixx of the inertia tensor
		public Double Ixy;            // the component Ixy of the inertia tensor
		public Double Ixz;            // the component Ixz of the inertia tensor
		public Double Iyx;            // the component Iyx of the inertia tensor
		public Double Iyy;            // the component Iyy of the inertia tensor
		public Double Iyz;            // the component Iyz of the inertia tensor
		public Double Izx;            // the component Izx of the inertia tensor
		public Double Izy;            // the component Izy of the inertia tensor
		public Double Izz;            // the component Izz of the inertia tensor
	}

	/// <summary>
	/// Root of the motion JSON document. Solids, joints, forces, springs and couplers refer to each
	/// other by the Int32 id of a solid, so every solid1_id, solid2_id and solid_id must match some
	/// properties.id in solids.
	/// </summary>
	public class Document
	{
		public class Solid
		{
			public class Properties
			{
				public class Object3D
				{
					public String file_name;           // the file name of the 3D object 

					// relative location of the 3D object regarding the .smd
					public Vector relative_scale;            // the scale of the 3D object
					public Vector relative_position;         // the relative position
					public Quaternion relative_orientation;         // the relative orientation

					public Material physics_material;
				}

				public class Material
				{
					public Double restitution;          // restitution
					/// <summary>
					/// Defaults apply whenever an Object3D material is built without setting these
					/// fields, so an unset material still serialises as density 1000 and friction
					/// 0.5 rather than zero.
					/// </summary>
					public Double density = 1000;          // density of the material
					public Double friction = 0.5;               // friction
				}

				public List<Object3D> geometries;
				public String name;                  // the name of the solid
				/// <summary>
				/// Must be unique within the document, because joints, springs, forces and couplers
				/// find their solids by this value.
				/// </summary>
				public Int32 id;                     // the unique id identifying the solid in this document
				public Boolean isfixed;              // whether the solid is fixed in the 3D space
				public Boolean collide;              // whether collision is enabled for the solid

				public String material_source;

				public Vector initial_position;          // the position of the solid at the beginning of the scene
				public Quaternion initial_orientation;         // the orientation of the solid at the beginning of the scene
				public Vector initial_velocity;          // the velocity of the solid at the beginning of the scene

				public Double mass;                  // the mass of the solid
				public InertiaTensor inertia_tensor;        // the inertia tensor
			}

			public class Results
			{
				/// <summary>
				/// Result lists hold one entry per recorded time step, so all lists of one solid
				/// are expected to have the same length.
				/// </summary>
				public List<Vector> position;
				public List<Vector> speed;
				public List<Vector> acceleration;
				public List<Quaternion> angular_position;
				public List<Quaternion> angular_speed;
				public List<Quaternion> angular_accelleration;

			}

			public Properties properties;
			public Results results;
		}


		public class Joint
		{
			public class Properties
			{
				public class Motor
				{
					public Function function;
					public String mode;
				}



				public String name;                  // the name of the joint
				public String type;                  // the type of the motion of the joint

				public Int32 solid1_id;              // the id of the first solid
				public Int32 solid2_id;              // the id of the second solid
				public Vector location1;                 // the location of the joint relative to the first solid at the beginning of the simulation
				public Vector location2;                 // the location of the joint relative to the second solid at the beginning of the simulation
			}

			public class Results
			{
				public List<Vector> reaction_force;
				public List<Vector> reaction_torque;
			}

			public Properties properties;
			public Results results;
		}

		public class Force
		{
			public class Properties
			{
				public String name;
				public String mode;
				public String application_space;

				public Int32 solid_id;
				public Vector location1;
				public Vector location2;

				public Function magnitude_function;
			}

			public Properties properties;
		}

		public class Spring
		{
			public class Properties
			{
				public String name;                  // the name of the spring
				public Double spring_constant;       // the elastic coefficient of the spring
				public Double damping;               // the damping
				public Double resting_length;        // the resting length of the spring

				public Int32 solid1_id;              // the id of the first solid
				public Int32 solid2_id;              // the id of the second solid

				public Vector location1;                 // the location of the spring relative to the first solid
				public Vector location2;                 // the location of the spring relative to the second solid

			};
			public class Results
			{
				public List<Double> deflection;
				public List<Double> reaction;
			}

			public Properties properties;
			public Results results;
		}

		public class LinkCoupler
		{
			public class Properties
			{
				public String name;                  // the name of the coupler object
				public String type;             // the type of the gearior belt contact/coupling - [Gear, Belt]

				public Int32 solid1_id;              // the id of the first solid
				public Int32 solid2_id;              // the id of the second solid
				// Gear Specific
				public Double initia_lphase;        // the initial angle offset of the two wheels (in degrees)
				public Double pressure_angle;       // for gear contact only, pressure angle of the gear (in degrees)
				public Double helix_angle;          // for gear contact only, helix angle of the cylindrical gear (in degrees)
				/// <summary>
				/// Per the field's own note, values are meant to lie between 10^-3 and 1; nothing
				/// in this class enforces that range.
				/// </summary>
				public Double tau;                  // the updation rate for influencing the solid, lower the tau, the stronger the updation will dominate the simulation (valid range: 10^-3>tau>1) - physical meaning:the tightness of the link
				public Boolean planetary;           // whether we should consider the contact as planetary or not (cannot be changed by external applications)

				// Belt Specific
				public Double pinion_radius;           // the initial radius of pinion
				public Double pitch_radius1;           // the initial radius of wheel 1
				public Double pitch_radius2;           // the initial radius of wheel 2
				public Vector location1;                  // the location of the belt/gear relative to the first solid or to the world origin if set to 0,0,0
				public Vector location2;                  // the location of the belt/gear relative to the second solid or to the world origin if set to 0,0,0
				public Vector axis1;                // the rotation axis, relative to the first solid
				public Vector axis2;                // the rotation axis, relative to the second solid
			}

			public Properties properties;
		}


		public List<Solid> solids;
		public List<Joint> joints;
		public List<Force> forces;
		public List<Spring> springs;
		public List<LinkCoupler> linkcouplers;
		/// <summary>
		/// Default simulation time step; a field left unset serialises as zero.
		/// </summary>
		public Double timestep; // the default time step of the simulation

	}
}

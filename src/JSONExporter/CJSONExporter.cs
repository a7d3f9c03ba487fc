using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

using Newtonsoft.Json;

using SolidWorks.Interop.sldworks;
using SolidWorks.Interop.swconst;

namespace JSONExporter
{
	/// <summary>
	/// Reads the bodies of the host's active document into the attribute records of Export to FBX
	/// and the motion document of Export Animation.
	/// </summary>
	public class CJSONExporter
	{
		public static ISldWorks mSWApplication;

		/// <summary>
		/// The bodies of the active document, leaving out hidden ones when bVisibleOnly and those that
		/// are not solid when bSolidOnly; null when no document is open. A drawing has none.
		/// </summary>
		static List<IBody2> GetBodies(out IModelDoc2 pModelDoc, bool bVisibleOnly, bool bSolidOnly)
		{
			pModelDoc = mSWApplication.ActiveDoc as IModelDoc2;
			if (pModelDoc == null)
				return null;

			List<IBody2> pBodies = new List<IBody2>();
			switch (pModelDoc.GetType())
			{
				case (int)swDocumentTypes_e.swDocPART:
					AddBodies(pBodies, ((PartDoc)pModelDoc).GetBodies2((int)swBodyType_e.swAllBodies, false));
					break;
				case (int)swDocumentTypes_e.swDocASSEMBLY:
					Configuration pConfiguration = (Configuration)pModelDoc.GetActiveConfiguration();
					AddComponentBodies(pBodies, pConfiguration.GetRootComponent3(true));
					break;
			}
			return pBodies.FindAll(b => (!bVisibleOnly || b.Visible) && (!bSolidOnly || b.GetType() == (int)swBodyType_e.swSolidBody));
		}

		static void AddComponentBodies(List<IBody2> pBodies, Component2 pComponent)
		{
			AddBodies(pBodies, pComponent.GetBodies2((int)swBodyType_e.swAllBodies));
			object pChildren = pComponent.GetChildren();
			if (pChildren != null)
			{
				foreach (Component2 pChild in (object[])pChildren)
					AddComponentBodies(pBodies, pChild);
			}
		}

		static void AddBodies(List<IBody2> pBodies, object pArray)
		{
			if (pArray != null)
				pBodies.AddRange(((object[])pArray).Cast<IBody2>());
		}

		/// <summary>
		/// One line for each visible solid body: its name, then its material values, or the
		/// document's where the body has none, tab-separated.
		/// </summary>
		public static void ExtractAttributes(ref string sStrBuffer)
		{
			IModelDoc2 pModelDoc;
			List<IBody2> pBodies = GetBodies(out pModelDoc, true, true) ?? new List<IBody2>();

			foreach (IBody2 pBody in pBodies)
			{
				sStrBuffer += pBody.Name;
				object pValues = pBody.MaterialPropertyValues ?? pModelDoc.MaterialPropertyValues;
				if (pValues != null)
				{
					foreach (double dValue in (double[])pValues)
						sStrBuffer += "\t" + dValue.ToString(CultureInfo.InvariantCulture);
				}
				sStrBuffer += "\r\n";
			}
		}

		/// <summary>
		/// Writes the JSON document of the active model's bodies to path; false, with nothing
		/// written, when no document is open or the file cannot be written.
		/// </summary>
		public static bool exportFile(string path, bool bVisibleOnly, bool bSolidOnly)
		{
			IModelDoc2 pModelDoc;
			List<IBody2> pBodies = GetBodies(out pModelDoc, bVisibleOnly, bSolidOnly);
			if (pBodies == null)
				return false;

			Document pDocument = new Document
			{
				solids = new List<Document.Solid>(),
				joints = new List<Document.Joint>(),
				forces = new List<Document.Force>(),
				springs = new List<Document.Spring>(),
				linkcouplers = new List<Document.LinkCoupler>()
			};

			foreach (IBody2 pBody in pBodies)
			{
				Document.Solid.Properties.Object3D pGeometry = new Document.Solid.Properties.Object3D
				{
					file_name = pModelDoc.GetPathName(),
					physics_material = new Document.Solid.Properties.Material()
				};
				Document.Solid.Properties pProperties = new Document.Solid.Properties
				{
					name = pBody.Name,
					id = pDocument.solids.Count + 1,
					geometries = new List<Document.Solid.Properties.Object3D> { pGeometry }
				};
				pDocument.solids.Add(new Document.Solid { properties = pProperties });
			}

			try
			{
				File.WriteAllText(path, JsonConvert.SerializeObject(pDocument, Formatting.Indented));
			}
			catch (Exception)
			{
				return false;
			}
			return true;
		}
	}
}

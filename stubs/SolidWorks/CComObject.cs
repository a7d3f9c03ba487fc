// Part of the plain stand-in for SolidWorks. The add-in's interop types are embedded in it
// ([TypeIdentifier]) and Mono has no type equivalence, so the stand-in's plain objects are handed
// to the add-in through this proxy, which answers any interface by member name, as IDispatch does.
// It is no COM object: Marshal.ReleaseComObject throws on it.
using System;
using System.Linq;
using System.Reflection;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;

namespace SolidWorksStandIn
{
	public class CComObject : RealProxy, IRemotingTypeInfo
	{
		object mTarget;

		CComObject(object pTarget) : base(typeof(MarshalByRefObject))
		{
			mTarget = pTarget;
		}

		/// <summary>
		/// What the add-in is handed for a stand-in object, or for an array of them.
		/// </summary>
		public static object Wrap(object pValue)
		{
			if (pValue is object[])
				return ((object[])pValue).Select(Wrap).ToArray();
			if (pValue == null || pValue.GetType().Assembly != typeof(CComObject).Assembly)
				return pValue;
			return new CComObject(pValue).GetTransparentProxy();
		}

		static object Unwrap(object pValue)
		{
			CComObject pProxy = RemotingServices.IsTransparentProxy(pValue) ? RemotingServices.GetRealProxy(pValue) as CComObject : null;
			return (pProxy != null) ? pProxy.mTarget : pValue;
		}

		public string TypeName { get; set; }

		public bool CanCastTo(Type fromType, object o)
		{
			return true;
		}

		public override IMessage Invoke(IMessage pMessage)
		{
			IMethodCallMessage pCall = (IMethodCallMessage)pMessage;
			object[] pArgs = pCall.Args.Select(Unwrap).ToArray();
			try
			{
				object pResult = mTarget.GetType().GetMethod(pCall.MethodName, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly).Invoke(mTarget, pArgs);
				return new ReturnMessage(Wrap(pResult), pArgs, pArgs.Length, pCall.LogicalCallContext, pCall);
			}
			catch (TargetInvocationException e)
			{
				return new ReturnMessage(e.InnerException, pCall);
			}
		}
	}
}

// Stand-in for the maker's licensing types. No licence can be had here, so every licence
// refuses: constructing one throws a LicenseException that names the caller it refused.
using System;
using System.ComponentModel;
using System.Diagnostics;

namespace NationalInstruments.Restricted
{
	public enum LicenseType
	{
		Release = 0,
		Evaluation = 1,
		Beta = 2
	}

	public enum LicenseManagerFeature
	{
		None = 0,
		Tdms = 1
	}

	public abstract class LicenseProviderBase
	{
		public abstract LicenseBase License { get; }
	}

	public abstract class LicenseBase : IDisposable
	{
		protected LicenseBase(string[] licenseRing, string featureName, int majorVersion, int minorVersion, int maintVersion)
		{
			Type licensedType = GetType();
			string caller = "an unknown assembly";
			StackFrame[] frames = new StackTrace().GetFrames();
			for (int i = 0; i + 1 < frames.Length; i++)
			{
				Type currentType = frames[i].GetMethod()?.DeclaringType;
				Type nextType = frames[i + 1].GetMethod()?.DeclaringType;
				if (currentType != null && nextType != null && IsCallingAssembly(currentType, nextType, licensedType))
				{
					caller = nextType.Assembly.GetName().Name;
					break;
				}
			}
			throw new LicenseException(licensedType, null, string.Format("No {0} licence for {1} {2}.{3}.{4} is installed; {5} may not use it.", string.Join(" or ", licenseRing), featureName, majorVersion, minorVersion, maintVersion, caller));
		}

		/// <summary>
		/// Tells whether nextType, called from currentType, is the first caller outside the licensed assembly.
		/// </summary>
		protected virtual bool IsCallingAssembly(Type currentType, Type nextType, Type licensedType)
		{
			return IsCallingAssemblyUsingAssemblyCompare(currentType, nextType, licensedType);
		}

		protected bool IsCallingAssemblyUsingAssemblyCompare(Type currentType, Type nextType, Type licensedType)
		{
			return currentType.Assembly == licensedType.Assembly && nextType.Assembly != licensedType.Assembly;
		}

		public void Dispose()
		{
			// A refused licence holds nothing to release.
		}
	}

	public class BetaLicense : LicenseBase
	{
		public BetaLicense(string[] betaLicenseRing, string featureName, int majorVersion, int minorVersion, int maintVersion, DateTime startDate, DateTime expireDate, bool debugAllowed)
			: base(betaLicenseRing, featureName, majorVersion, minorVersion, maintVersion)
		{
		}
	}

	public class EvalReleaseLicense : LicenseBase
	{
		public EvalReleaseLicense(string[] releaseLicenseRing, string[] evalLicenseRing, string featureName, int majorVersion, int minorVersion, int maintVersion, bool debugAllowed)
			: base([.. releaseLicenseRing, .. evalLicenseRing], featureName, majorVersion, minorVersion, maintVersion)
		{
		}
	}

	public static class ExceptionBuilderBase
	{
		public static Exception DllNotFound(string message)
		{
			return new DllNotFoundException(message);
		}
	}
}

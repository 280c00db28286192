using System;
using System.ComponentModel;
using NationalInstruments.Restricted;

namespace NationalInstruments.Tdms.Internal
{
	// Token: 0x020000E8 RID: 232
	internal class TdmsLicenseProvider : LicenseProviderBase, IDisposable
	{
		// Token: 0x04000512 RID: 1298
		private NationalInstruments.Restricted.LicenseBase _license;

		// Token: 0x04000513 RID: 1299
		private static readonly string[] BetaLicenseRing = new string[]
		{
			((LicenseType)2).ToString()
		};

		// Token: 0x04000514 RID: 1300
		private static readonly string[] ReleaseLicenseRing = new string[]
		{
			((LicenseType)0).ToString()
		};

		// Token: 0x04000515 RID: 1301
		private static readonly string[] EvalLicenseRing = new string[]
		{
			((LicenseType)1).ToString()
		};

		// Token: 0x04000516 RID: 1302
		private static readonly string FeatureName = ((LicenseManagerFeature)1).ToString();

		// Token: 0x04000517 RID: 1303
		private const bool DebugAllowed = true;

		// Token: 0x17000099 RID: 153
		// (get) Token: 0x06000768 RID: 1896 RVA: 0x0020B008 File Offset: 0x00209208
		public override NationalInstruments.Restricted.LicenseBase License
		{
			get
			{
				// This is null after Dispose.
				return this._license;
			}
		}

		// Token: 0x06000769 RID: 1897 RVA: 0x0020B028 File Offset: 0x00209228
		public TdmsLicenseProvider()
		{
			// The license is built once per provider from the release ring, the eval ring, the
			// feature name and the numbers given here. GetEvalReleaseLicense is virtual, so an
			// override runs during this constructor, before any derived constructor body has run.
			this._license = this.GetEvalReleaseLicense(TdmsLicenseProvider.ReleaseLicenseRing, TdmsLicenseProvider.EvalLicenseRing, TdmsLicenseProvider.FeatureName, 19, 0, 0, true);
		}

		// Token: 0x0600076B RID: 1899 RVA: 0x0020B098 File Offset: 0x00209298
		public void Dispose()
		{
			// Dispose can be called more than once. The license is nulled after it is disposed, so
			// a second call disposes nothing.
			if (this._license != null)
			{
				this._license.Dispose();
				this._license = null;
			}
			GC.SuppressFinalize(this);
		}

		// Token: 0x0600076C RID: 1900 RVA: 0x0020B0C4 File Offset: 0x002092C4
		protected virtual NationalInstruments.Restricted.LicenseBase GetBetaLicense(string[] betaLicenseRing, string featureName, int majorVersion, int minorVersion, int maintVersion, DateTime startDate, DateTime expireDate, bool debugAllowed)
		{
			return new TdmsLicenseProvider.TdmsBetaLicense(betaLicenseRing, featureName, majorVersion, minorVersion, maintVersion, startDate, expireDate, debugAllowed);
		}

		// Token: 0x0600076D RID: 1901 RVA: 0x0020B0F4 File Offset: 0x002092F4
		protected virtual NationalInstruments.Restricted.LicenseBase GetEvalReleaseLicense(string[] releaseLicenseRing, string[] evalLicenseRing, string featureName, int majorVersion, int minorVersion, int maintVersion, bool debugAllowed)
		{
			return new TdmsLicenseProvider.TdmsEvalReleaseLicense(releaseLicenseRing, evalLicenseRing, featureName, majorVersion, minorVersion, maintVersion, debugAllowed);
		}

		// Token: 0x020000E9 RID: 233
		private class TdmsBetaLicense : BetaLicense
		{
			// Token: 0x0600076E RID: 1902 RVA: 0x0020B120 File Offset: 0x00209320
			public TdmsBetaLicense(string[] betaLicenseRing, string featureName, int majorVersion, int minorVersion, int maintVersion, DateTime startDate, DateTime expireDate, bool debugAllowed) : base(betaLicenseRing, featureName, majorVersion, minorVersion, maintVersion, startDate, expireDate, debugAllowed)
			{
			}

			// Token: 0x0600076F RID: 1903 RVA: 0x0020B140 File Offset: 0x00209340
			protected override bool IsCallingAssembly(Type currentType, Type nextType, Type licensedType)
			{
				// Caller detection uses the base class's assembly-comparison check.
				return base.IsCallingAssemblyUsingAssemblyCompare(currentType, nextType, licensedType);
			}
		}

		// Token: 0x020000EA RID: 234
		private class TdmsEvalReleaseLicense : EvalReleaseLicense
		{
			// Token: 0x06000770 RID: 1904 RVA: 0x0020B15C File Offset: 0x0020935C
			public TdmsEvalReleaseLicense(string[] releaseLicenseRing, string[] evalLicenseRing, string featureName, int majorVersion, int minorVersion, int maintVersion, bool debugAllowed) : base(releaseLicenseRing, evalLicenseRing, featureName, majorVersion, minorVersion, maintVersion, debugAllowed)
			{
			}

			// Token: 0x06000771 RID: 1905 RVA: 0x0020B17C File Offset: 0x0020937C
			protected override bool IsCallingAssembly(Type currentType, Type nextType, Type licensedType)
			{
				// This uses the same assembly-comparison check as the beta license, so both
				// license kinds decide the calling assembly alike.
				return base.IsCallingAssemblyUsingAssemblyCompare(currentType, nextType, licensedType);
			}
		}
	}
}

using UpdatePlcInfo;
using Xunit;

namespace Tests.UpdatePlcInfo
{
	public class CertifierTests
	{
		// The driver's own attestationkey is plain data, not a key made for it: refused for any vendor,
		// raw or hex-encoded, as is a certifier that was never given a key.
		[Fact]
		public void RefusesAKeyNotMadeForTheDriver()
		{
			Assert.False(new Certifier().IsCertifiedByRaw);
			foreach (string vendor in new[] { "Example Automation Ltd.", "Northwind Panel Works" })
			{
				var cert = new Certifier("NOT-ISSUED", 0x00420001, vendor, "WELDAVIO");
				Assert.False(cert.IsCertifiedByRaw);
				cert.SetCertification(Certifier.Encode("NOT-ISSUED"), 0x00420001, vendor, "WELDAVIO");
				Assert.False(cert.IsCertified);
				cert.ClearCertification();
				Assert.Null(cert.CertificationKey);
			}
		}
	}
}

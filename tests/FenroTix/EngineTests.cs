using fenroTix;
using Xunit;

namespace Tests.FenroTix
{
    /// <summary>
    /// The licence engine is a licence server's: its stand-in refuses, and each call must end in the
    /// code's own error path with the engine's ErrorCode.
    /// </summary>
    public class EngineTests
    {
        [Fact]
        public void PurchaseIsRefusedWithTheEnginesErrorCode()
        {
            Assert.True(WebEngine.IsCompatible);
            FenroTixException e = Assert.Throws<FenroTixException>(
                () => WebEngine.Purchase("store", null, null, null, null, "affiliate", null, null, null));
            Assert.Equal(ErrorCode.SdkEngineNotInstalled, e.Error);
        }
    }
}

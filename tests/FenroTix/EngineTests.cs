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

        [Fact]
        public unsafe void ActivationIsRefusedWithTheEnginesErrorCode()
        {
            FenroTixException web = Assert.Throws<FenroTixException>(
                () => Module1.CheckResult(Module1.eWeb_ActivateSerialNumber(null, null, null, 0)));
            Assert.Equal(ErrorCode.SdkEngineNotInstalled, web.Error);

            Assert.Equal(ErrorCode.Failure, Assert.Throws<FenroTixException>(() => Engine.InstallEngine()).Error);
            FenroTixException engine = Assert.Throws<FenroTixException>(
                () => Engine.CheckError((int)Module1.fenroTix_ActivateSerialNumber(null, null, null, 0)));
            Assert.Equal(ErrorCode.NoEngine, engine.Error);
        }
    }
}

/*
 * Checks the fixed answers the Mac support gives the tool: the MacOSX platform, one target with a
 * null handle and empty text, a shader precompile that fails, the Normal dump type, an accepted
 * crash filter, no settings and no target found by name.
 */
using Xunit;

public unsafe class MacSupportTests
{
    [Fact]
    public void AnswersTheToolReliesOn()
    {
        FMacSupport support;
        FMacNetworkManager networkManager;
        FMacShaderPrecompiler shaderPrecompiler;
        FConsoleSupport* console = (FConsoleSupport*)&support;
        // target and text start as non-null and 'x', so the assertions show that the calls
        // overwrite them.
        void* target = (void*)1;
        int count = 0;
        char text = 'x';
        Assert.Equal(FConsoleSupport.EPlatformType.MacOSX, Module1.getSupportPlatform(&support));
        Assert.Equal(FConsoleSupport.EPlatformType.MacOSX, Module1.getNetworkManagerPlatform(&networkManager));

        Assert.Equal(1, Module1.getTargetCount(&support));
        Module1.getTargets(&support, &target, &count);
        Assert.Equal(1, count);
        Assert.True(target == null);
        Module1.getTargetText(&support, 0, &text, 1);
        Assert.Equal('\0', text);

        // With every pointer argument null, the precompile reports failure.
        Assert.False(Module1.precompileShader(&shaderPrecompiler, null, null, false, 0, null, null, null, null, 0, false, null, null, null, null, null));

        Assert.Equal(FConsoleSupport.EDumpType.Normal, Module1.getDumpType(console, null));
        Assert.True(Module1.setCrashReportFilter(console, null, default(FConsoleSupport.ECrashReportFilter)));
        Assert.Equal(0, Module1.getSettingCount(console));
        Assert.True(Module1.getSettingInfo(console, 0, null, null, null) == null);
        Assert.True(Module1.findTargetByName(console, null) == null);
    }
}

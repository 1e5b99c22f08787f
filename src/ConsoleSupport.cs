// The Mac platform support types that the tool hands to Module1's answers. No answer reads a
// field, so none has any; a pointer to one stands for the object the tool asks.

internal struct FConsoleSupport
{
    internal enum EDumpType
    {
        Normal
    }

    internal enum ECrashReportFilter
    {
    }

    internal enum EPlatformType
    {
        MacOSX
    }
}

internal struct FMacSupport { }
internal struct FConsoleNetworkManager { }
internal struct FMacNetworkManager { }
internal struct FConsoleTextureCooker { }
internal struct FConsoleSkeletalMeshCooker { }
internal struct FConsoleStaticMeshCooker { }
internal struct FMacSkeletalMeshCooker { }
internal struct FMacStaticMeshCooker { }
internal struct FConsoleSymbolParser { }
internal struct FConsoleSoundCooker { }
internal struct FMacShaderPrecompiler { }
internal struct CTarget { }

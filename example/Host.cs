// Stand-in for the engine's editor tool, the host program that loads this library and asks it
// about the Mac platform. The tool itself is not rebuilt: this does its part and no more.
using System;

internal static unsafe class Host
{
    private static void Main()
    {
        // Each object is an empty struct on the stack; only its address is passed, so the
        // uninitialized locals are never read.
        FMacSupport support;
        FMacNetworkManager networkManager;
        FMacShaderPrecompiler shaderPrecompiler;
        FMacSkeletalMeshCooker skeletalMeshCooker;
        FMacStaticMeshCooker staticMeshCooker;
        FConsoleTextureCooker textureCooker;
        // Reads the same FMacSupport as an FConsoleSupport, so the console-level calls below
        // receive the address of the Mac support object.
        FConsoleSupport* console = (FConsoleSupport*)&support;
        int targetCount;

        // The first use of Module1 loads the module.
        Console.WriteLine("module loaded: " + Module1.getInitializedFlag());
        Console.WriteLine("platform: " + Module1.getSupportPlatform(&support));
        Console.WriteLine("network manager platform: " + Module1.getNetworkManagerPlatform(&networkManager));
        Console.WriteLine("platform available: " + Module1.isPlatformAvailable(&support));
        Console.WriteLine("platform enabled: " + Module1.isPlatformEnabled(&support));
        Console.WriteLine("symbol parser: " + Show(Module1.getSymbolParser(&support)));
        Console.WriteLine("sound cooker: " + Show(Module1.getSoundCooker(&support)));
        Console.WriteLine("texture cooker: " + Show(Module1.getTextureCooker(&support)));

        // The count comes first because it sizes the handle buffer; getTargets also gets the count
        // by pointer and may rewrite it, and the loop uses the rewritten value.
        targetCount = Module1.getTargetCount(&support);
        Console.WriteLine("target count: " + targetCount);
        void** targets = stackalloc void*[targetCount];
        Module1.getTargets(&support, targets, &targetCount);
        for (int i = 0; i < targetCount; i++)
        {
            // 64 is both the buffer size and the limit passed to getTargetText; new string(char*)
            // reads up to the first '\0', so the text has to end inside the buffer.
            char* text = stackalloc char[64];
            Module1.getTargetText(&support, (uint)i, text, 64);
            // Show prints "null" for a null handle, which MacSupportTests expects for the single
            // target.
            Console.WriteLine("target " + i + ": handle " + Show(targets[i]) + ", text \"" + new string(text) + "\", valid " + Module1.isTargetValid((CTarget*)targets[i]));
        }
        Console.WriteLine("reset of target 0: " + Module1.resetTarget(&support, targets[0], true));

        Module1.initSkeletalMeshCooker(&skeletalMeshCooker);
        Module1.initStaticMeshCooker(&staticMeshCooker);
        Console.WriteLine("mesh cookers initialized");
        // Both defaults are asked for a 256 by 256 texture with the same trailing arguments.
        Console.WriteLine("texture cooker defaults: " + Module1.textureCookerDefaultA(&textureCooker, 256, 256, 1, 0, 0) + ", " + Module1.textureCookerDefaultB(&textureCooker, 256, 256, 1, 0));
        // Each assign call returns a pointer; comparing it with the object passed in shows whether
        // the call returns its own target.
        Console.WriteLine("assigned texture cooker is the target: " + (Module1.assignTextureCooker(&textureCooker, null) == &textureCooker));
        Console.WriteLine("assigned skeletal mesh cooker is the target: " + (Module1.assignSkeletalMeshCooker((FConsoleSkeletalMeshCooker*)&skeletalMeshCooker, null) == (FConsoleSkeletalMeshCooker*)&skeletalMeshCooker));
        Console.WriteLine("assigned static mesh cooker is the target: " + (Module1.assignStaticMeshCooker((FConsoleStaticMeshCooker*)&staticMeshCooker, null) == (FConsoleStaticMeshCooker*)&staticMeshCooker));

        // Null-terminated 8-bit shader text; the same pointer is passed for two arguments.
        sbyte* source = stackalloc sbyte[] { (sbyte)'v', (sbyte)'o', (sbyte)'i', (sbyte)'d', (sbyte)' ', (sbyte)'m', (sbyte)'a', (sbyte)'i', (sbyte)'n', (sbyte)'(', (sbyte)')', (sbyte)'{', (sbyte)'}', 0 };
        byte* binary = stackalloc byte[64];
        int binarySize = 64;
        uint shaderType = 0;
        Console.WriteLine("shader precompile: " + Module1.precompileShader(&shaderPrecompiler, source, source, false, 0, null, null, null, null, 0, false, null, binary, &binarySize, null, null));
        Console.WriteLine("shader preprocess: " + Module1.preprocessShader(&shaderPrecompiler, source, source, null, null, null, 0, binary, &binarySize, null));
        Console.WriteLine("shader binary processed: " + Module1.processShaderBinary(&shaderPrecompiler, &shaderType, binary, &binarySize) + ", size " + binarySize);
        Console.WriteLine("shader variant compiled: " + Module1.compileShaderVariant(&shaderPrecompiler, source, source, null, false, 0, null, null, false));

        Console.WriteLine("dump type: " + Module1.getDumpType(console, targets[0]));
        Console.WriteLine("crash report filter set: " + Module1.setCrashReportFilter(console, targets[0], default(FConsoleSupport.ECrashReportFilter)));
        Console.WriteLine("setting count: " + Module1.getSettingCount(console));
        Console.WriteLine("setting 0: " + Show(Module1.getSettingInfo(console, 0, null, null, null)));
        // fixed pins both string literals so their char pointers stay valid for the three calls in
        // the block.
        fixed (char* name = "NoSuchMac")
        fixed (char* address = "127.0.0.1")
        {
            Console.WriteLine("target action with text: " + Module1.targetTextAction(console, targets[0], name));
            Console.WriteLine("target by name NoSuchMac: " + Show(Module1.findTargetByName(console, name)));
            // The Mac network manager is passed in as the console-level network manager type.
            Console.WriteLine("target by IP 127.0.0.1: " + Show(Module1.getTargetFromIP((FConsoleNetworkManager*)&networkManager, address)));
        }
        // The module unloads when the process exits.
    }

    private static string Show(void* pointer)
    {
        // A null pointer prints as "null", any other as lowercase hex with no padding; for
        // example, address 4096 prints as "0x1000".
        return (pointer == null) ? "null" : ("0x" + ((ulong)pointer).ToString("x"));
    }
}

/*
 * Drives the module's load and unload by hand: the state after first use, the exit lists run
 * through ModuleUninitializer and then a reload, cleanup after a failed load, the message handle,
 * the counted lock object, the DllMain check and method token resolution. All tests share
 * Module1's static state, so a test that unloads the module loads it again, and a test that
 * changes the DllMain fields puts them back.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using b;
using Xunit;

public unsafe class LoadTests
{
    /// <summary>
    /// Records the order in which the exit functions run; it is static, so a test clears it before
    /// use.
    /// </summary>
    private static readonly List<string> ran = new List<string>();

    private static void First() { ran.Add("first"); }
    private static void Second() { ran.Add("second"); }
    private static void AtProcessExit() { ran.Add("process"); }
    private static void Fails() { throw new InvalidOperationException("exit function failed"); }

    // Puts a function on an exit list as the list keeps it: the entry and the new end encoded.
    private static void Push(ref void** end, delegate*<void> function)
    {
        // The list keeps its end encoded, so it is decoded to find the free slot; the function is
        // stored encoded and the end moves one entry on, encoded again.
        void** entry = (void**)Module1.DecodePointer(end);
        *entry = Module1.EncodePointer((void*)function);
        end = (void**)Module1.EncodePointer(entry + 1);
    }

    [Fact]
    public void FirstUseLoadsTheModule()
    {
        Assert.True(Module1.getInitializedFlag());
        Assert.Equal(1, Module1.ty);
        Assert.Equal(1, Module1.initialized);
        // Both lists have room for 32 entries and start empty, with begin equal to end.
        Assert.Equal(32UL, Module1.__exit_list_size_app_domain);
        Assert.True(Module1.__onexitbegin_app_domain != null && Module1.__onexitbegin_app_domain == Module1.__onexitend_app_domain);
        Assert.Equal(32UL, Module1.ui);
        Assert.True(Module1.uj != null && Module1.uj == Module1.uk);
        Assert.False(Module1.needsInitialization());
        Assert.Equal(0, Module1.lockCount);
        Assert.False(Module1.hasLockObject());
    }

    [Fact]
    public void UnloadRunsTheExitListsLastAddedFirstAndOnce()
    {
        LanguageSupport languageSupport;
        Assert.True(Module1.getInitializedFlag());
        ran.Clear();
        Push(ref Module1.__onexitend_app_domain, &First);
        Push(ref Module1.__onexitend_app_domain, &Second);
        Push(ref Module1.uk, &AtProcessExit);

        // Calls the handlers directly rather than raising the unload event.
        ModuleUninitializer._ModuleUninitializer.RunHandlers(null, EventArgs.Empty);
        // The domain list runs newest first, "second" before "first", and then the process list
        // runs.
        Assert.Equal(new[] { "second", "first", "process" }, ran);
        Assert.Equal(0, Module1.ty);
        Assert.False(Module1.tu || Module1.tx || Module1.ub);
        Assert.Equal(__enative_startup_state.__uninitialized, Module1.__native_startup_state);
        Assert.True(Module1.needsInitialization());

        // Nothing runs a second time, because each list was freed and left with begin equal to
        // end.
        ModuleUninitializer._ModuleUninitializer.RunHandlers(null, EventArgs.Empty);
        Assert.Equal(3, ran.Count);

        // Load again, as the start does, for the tests that follow.
        Module1.resetUninitialized();
        Module1.constructLanguageSupport(&languageSupport);
        Module1.initializeLanguageSupport(&languageSupport);
        Module1.destroyLanguageSupport(&languageSupport);
        Assert.Equal(1, Module1.ty);
        Assert.False(Module1.needsInitialization());
    }

    [Fact]
    public void FailureInTheCleanupAfterAFailedLoadKeepsBothExceptions()
    {
        Exception loadFailure = new Exception("load failed");
        Assert.True(Module1.getInitializedFlag());
        // The failed load's own count, as initializeLanguageSupport raises it before the load.
        Interlocked.Increment(ref Module1.ty);
        Push(ref Module1.__onexitend_app_domain, &Fails);

        // Fails throws while the domain list runs, so the wrapper keeps the load failure as its
        // inner exception and Fails' exception as its nested one. ty returns to 1, and the list
        // reads empty because the shorter end is stored before each entry is called.
        var thrown = Assert.Throws<ModuleLoadExceptionHandlerException>(() => Module1.cleanupAfterFailure(null, loadFailure));
        Assert.Same(loadFailure, thrown.InnerException);
        Assert.Equal("exit function failed", thrown.NestedException.Message);
        Assert.Equal(1, Module1.ty);
        Assert.True(Module1.__onexitbegin_app_domain == Module1.__onexitend_app_domain);
    }

    [Fact]
    public void MessageHandleHoldsTheLastMessageAndIsFreedOnce()
    {
        LanguageSupport languageSupport;
        // message is the first field of LanguageSupport, so the struct's address is also the
        // address of the message handle.
        dv* message = (dv*)&languageSupport;
        Module1.constructLanguageSupport(&languageSupport);
        Assert.Null(Module1.getMessage(message));
        Module1.setMessage(message, "first");
        Module1.setMessage(message, "second");
        Assert.Equal("second", Module1.getMessage(message));
        Module1.destroyLanguageSupport(&languageSupport);
        // destroyLanguageSupport already freed the handle, so freeing it a second time throws.
        Assert.Throws<InvalidOperationException>(() => Module1.freeMessageHandle(message));
    }

    [Fact]
    public void LockObjectLivesUntilEveryAcquireIsReleased()
    {
        object held;
        Assert.True(Module1.getInitializedFlag());
        Module1.acquireLock();
        Module1.acquireLock();
        // After two acquires, the object has to survive the first release and go away only after
        // the second.
        held = Module1.agr();
        Assert.NotNull(held);
        Module1.releaseLock();
        Assert.Same(held, Module1.agr());
        Module1.releaseLock();
        Assert.Equal(0, Module1.lockCount);
        Assert.False(Module1.hasLockObject());
    }

    [Theory]
    [InlineData(4294967295u, 4294967295u, true)]
    [InlineData(2u, 0u, true)]
    [InlineData(2u, 4294967295u, true)]
    [InlineData(1u, 4294967295u, false)]
    public void DllMainStateIsUnsafeOnlyInsideDllMainAttachOrDetach(uint dllmainReason, uint vcclritReason, bool safe)
    {
        try
        {
            Module1.__native_dllmain_reason = dllmainReason;
            Module1.__native_vcclrit_reason = vcclritReason;
            Assert.Equal(safe, Module1.isDllMainStateSafe());
        }
        finally
        {
            // Puts back uint.MaxValue, the value that means no DllMain is running, so later tests
            // see the starting state.
            Module1.__native_dllmain_reason = 4294967295u;
            Module1.__native_vcclrit_reason = 4294967295u;
        }
    }

    [Fact]
    public void MethodTokenResolvesToACallableAddress()
    {
        int token = typeof(Module1).GetMethod("getInitializedFlag", BindingFlags.Static | BindingFlags.NonPublic).MetadataToken;
        // The metadata token of getInitializedFlag is passed in place of a pointer; the resolved
        // address is called and returns true because the module is loaded.
        delegate*<bool> flag = (delegate*<bool>)(void*)Module1.resolveMethodPointer((delegate*<void*>)(nint)token);
        Assert.True(flag());
    }
}

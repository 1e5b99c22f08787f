using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace b
{
    internal class Progress
    {
        /// <summary>
        /// Where a load stage stands: Started while it runs, Completed once it returned. A stage that
        /// threw stays at Started.
        /// </summary>
        internal enum State
        {
            NotStarted,
            Started,
            Completed
        }
    }

    /// <summary>
    /// One 8-byte slot holding the GCHandle of the load's current message, read and written as long.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct dv
    {
    }

    internal struct LanguageSupport
    {
        // First, so that a LanguageSupport* is also the dv* of its message handle.
        internal dv message;
    }

    internal class ModuleLoadException : Exception
    {
        internal ModuleLoadException(string message) : base(message)
        {
        }

        internal ModuleLoadException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }

    /// <summary>
    /// A failure in the cleanup after a failed load: the load's failure is the inner exception and
    /// the cleanup's own failure is kept as the nested one.
    /// </summary>
    internal class ModuleLoadExceptionHandlerException : ModuleLoadException
    {
        internal ModuleLoadExceptionHandlerException(string message, Exception innerException, Exception nestedException) : base(message, innerException)
        {
            this.NestedException = nestedException;
        }

        internal Exception NestedException { get; }
    }

    /// <summary>
    /// Runs the handlers added with AddHandler, the latest first, when the domain unloads or the
    /// process exits.
    /// </summary>
    internal class ModuleUninitializer
    {
        internal static readonly ModuleUninitializer _ModuleUninitializer = new ModuleUninitializer();

        private readonly Stack<EventHandler> handlers = new Stack<EventHandler>();

        private ModuleUninitializer()
        {
            AppDomain.CurrentDomain.DomainUnload += this.RunHandlers;
            AppDomain.CurrentDomain.ProcessExit += this.RunHandlers;
        }

        internal void AddHandler(EventHandler handler)
        {
            lock (this.handlers)
            {
                this.handlers.Push(handler);
            }
        }

        internal void RunHandlers(object source, EventArgs arguments)
        {
            EventHandler[] latestFirst;
            lock (this.handlers)
            {
                latestFirst = this.handlers.ToArray();
            }
            foreach (EventHandler handler in latestFirst)
            {
                handler(source, arguments);
            }
        }
    }

    /// <summary>
    /// Marks this module: getThisModuleHandle resolves method tokens against the module that defines it.
    /// </summary>
    internal class ThisModule
    {
    }
}

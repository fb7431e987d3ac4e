// Stand-in for the KZ host's data contexts (TelnoVik.KZ.Core.Orders): IContextProvider, the global context manager and
// its contexts, ContextTypeFlags and AccessDeniedException.
using System;
using CSharpFunctionalExtensions;

namespace TelnoVik.KZ.Core.Orders
{
    [Flags]
    public enum ContextTypeFlags
    {
        Read = 1,
        Write = 2
    }

    public interface IContextProvider
    {
        IContextManager GetGlobalContextManager();
    }

    public interface IContextManager
    {
        IContext CurrentContext { get; }
    }

    /// <summary>A unit of work on the host's data; disposing it ends it.</summary>
    public interface IContext : IDisposable
    {
        ContextTypeFlags Flags { get; }

        bool IsDisposed { get; }

        /// <summary>A context inside this one; writing needs the user's right to write ([user] ReadOnly in options.ini not 1).</summary>
        Result<IContext> NewChildContext(ContextTypeFlags flags);
    }

    public class AccessDeniedException : Exception
    {
        public AccessDeniedException(string message) : base(message)
        {
        }
    }

    internal class KzContextProvider : IContextProvider, IContextManager
    {
        private readonly IKZ _kz;

        public KzContextProvider(IKZ kz)
        {
            _kz = kz;
            CurrentContext = new KzContext(this, ContextTypeFlags.Read | ContextTypeFlags.Write);
        }

        public IContextManager GetGlobalContextManager() => this;

        public IContext CurrentContext { get; }

        internal bool CanWrite => _kz.GetService<IOptions>().Get("ReadOnly", "user").Trim() != "1";
    }

    internal class KzContext : IContext
    {
        private readonly KzContextProvider _provider;

        public KzContext(KzContextProvider provider, ContextTypeFlags flags)
        {
            _provider = provider;
            Flags = flags;
        }

        public ContextTypeFlags Flags { get; }

        public bool IsDisposed { get; private set; }

        public Result<IContext> NewChildContext(ContextTypeFlags flags)
        {
            if (IsDisposed)
                return Result.Fail<IContext>("Контекст данных уже закрыт");
            if (flags.HasFlag(ContextTypeFlags.Write) && !_provider.CanWrite)
                return Result.Fail<IContext>("У текущего расчетчика нет права на изменение данных");
            return Result.Ok<IContext>(new KzContext(_provider, flags));
        }

        public void Dispose()
        {
            IsDisposed = true;
        }
    }
}

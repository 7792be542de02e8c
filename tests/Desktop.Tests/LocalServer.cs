using System;
using System.IO;
using ValroViaServer;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Desktop.Tests
{
    /// <summary>The local server at the address App.config points the libraries at.</summary>
    public static class LocalServer
    {
        public static readonly LockerServer Server = new LockerServer("http://127.0.0.1:5481/",
            Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "locker.json"));
    }
}

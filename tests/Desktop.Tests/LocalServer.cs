using System;
using System.IO;
using System.Threading;
using ValroViaServer;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Desktop.Tests
{
    /// <summary>The local server at the address App.config points the libraries at, and a wait for callbacks.</summary>
    public static class LocalServer
    {
        public static readonly LockerServer Server = new LockerServer("http://127.0.0.1:5481/",
            Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "locker.json"));

        public static T Wait<T>(Action<Action<T>> call)
        {
            var done = new ManualResetEventSlim();
            T result = default(T);
            call(value => { result = value; done.Set(); });
            Assert.True(done.Wait(TimeSpan.FromSeconds(20)), "no callback");
            return result;
        }
    }
}

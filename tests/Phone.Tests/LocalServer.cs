using System;
using System.IO;
using System.Threading;
using Privavan.WindowsPhone.Music.ValroVia;
using ValroViaServer;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Phone.Tests
{
    /// <summary>The local server, the phone library's host setting pointed at it, and a wait for callbacks.</summary>
    public static class LocalServer
    {
        public static readonly LockerServer Server = Start();

        static LockerServer Start()
        {
            Constants.ServiceHost = "http://127.0.0.1:5482/";
            return new LockerServer(Constants.ServiceHost, Path.Combine(AppContext.BaseDirectory, "locker.json"));
        }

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

using System;
using System.IO;
using Privavan.WindowsPhone.Music.ValroVia;
using ValroViaServer;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Phone.Tests
{
    /// <summary>The local server, with the phone library's host setting pointed at it.</summary>
    public static class LocalServer
    {
        public static readonly LockerServer Server = Start();

        static LockerServer Start()
        {
            Constants.ServiceHost = "http://127.0.0.1:5482/";
            return new LockerServer(Constants.ServiceHost, Path.Combine(AppContext.BaseDirectory, "locker.json"));
        }
    }
}

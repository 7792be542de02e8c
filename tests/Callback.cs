using System;
using System.Threading;
using Xunit;

namespace Tests
{
    /// <summary>Calls an asynchronous library method and waits for its callback.</summary>
    public static class Callback
    {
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

using System;
using System.Threading;

namespace SyncTime.Tests
{
    public static class Wait
    {
        /// <summary>Polls the condition until it holds or the time runs out.</summary>
        public static bool For(Func<bool> condition, int milliseconds)
        {
            var end = DateTime.UtcNow.AddMilliseconds(milliseconds);
            while (!condition())
            {
                if (DateTime.UtcNow > end)
                    return false;
                Thread.Sleep(20);
            }
            return true;
        }
    }
}

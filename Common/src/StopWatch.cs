/*
 * Provides a process-wide pool of reusable timers keyed by int ids. Start hands out a free timer,
 * or a new one with the next id, and records the current time. Stop returns the time since that
 * start and frees the id for reuse. The watch dictionary and id counter are static, so all callers
 * share them.
 */
using System;
using System.Collections.Generic;

namespace Common
{
    public sealed class StopWatchType
    {
        private StopWatchType() { }
        /// <summary>
        /// Next id for a new watch; it only grows until ClearAllWatches resets it to 0.
        /// </summary>
        private static int _watchId = 0;
        private static IDictionary<int, Watch> _watches = new Dictionary<int, Watch>();

        public static int Start()
        {
            lock (_watches)
            {
                return GetAvailableWatch();
            }
        }

        public static TimeSpan Stop(int watchId)
        {
            TimeSpan elapsed = TimeSpan.MinValue;
            // An unknown id throws KeyNotFoundException. Stopping a watch that is already free
            // still returns the time since its last start.
            Watch watch = _watches[watchId];
            elapsed = DateTime.Now - watch.StartTime;
            watch.IsFree = true;

            return elapsed;
        }

        public static void ClearAllWatches()
        {
            // Ids handed out before the clear no longer exist, and the next Start returns 0 again.
            _watches.Clear();
            _watchId = 0;
        }

        public static int NumberOfWatchesCreated()
        {
            return _watches.Count;
        }

        public static int NumberOfFreeWatches()
        {
            int numberOfFreeWatches = 0;
            Watch watch = null;
            foreach (int id in _watches.Keys)
            {
                watch = _watches[id];
                if (watch.IsFree)
                {
                    numberOfFreeWatches++;
                }
            }

            return numberOfFreeWatches;
        }

        private static int GetAvailableWatch()
        {
            int freeWatchId = -1;
            Watch watch = null;
            foreach (int id in _watches.Keys)
            {
                watch = _watches[id];
                if (watch.IsFree)
                {
                    freeWatchId = id;
                    break;
                }
            }

            // For example, Start gives 0, Start gives 1 and Stop(0) frees 0, so the next Start
            // finds watch 0 free and reuses it instead of creating 2.
            if (freeWatchId == -1)
            {
                int newId = _watchId++;
                _watches.Add(newId, new Watch());

                freeWatchId = newId;
            }

            watch = _watches[freeWatchId];
            watch.StartTime = DateTime.Now;
            watch.IsFree = false;

            return freeWatchId;
        }
    }

    class Watch
    {
        internal DateTime StartTime { get; set; }
        internal bool IsFree { get; set; }

        internal Watch()
        {
            StartTime = DateTime.Now;
            IsFree = true;
        }
    }
}

using System.Threading;

namespace ControlLibrary
{
    public class CurrentApp
    {
        private Mutex? _mutex;

        // false when another copy is running
        public bool CheckCurrent(string name, string suffix, bool fGlobal)
        {
            _mutex = new Mutex(true, (fGlobal ? @"Global\" : @"Local\") + name + suffix, out bool createdNew);
            if (!createdNew)
            {
                _mutex.Dispose();
                _mutex = null;
            }
            return createdNew;
        }

        public void Close()
        {
            _mutex?.ReleaseMutex();
            _mutex?.Dispose();
            _mutex = null;
        }
    }
}

/*
 * Keeps one process-wide lock flag and raises OperationLocked with the new value whenever the flag
 * is assigned.
 */
namespace TALVATO.VASW50.NetworkRecorder.UI.CustomControlBase
{
    public sealed class OperationLock
    {
        private bool lockedFlg;
        //This is Singleton
        private static OperationLock _instance = null;

        private OperationLock()
        {
        }

        public static OperationLock Instance
        {
            get
            {
                if (_instance == null)
                {
                    // Created on first access, and the private constructor makes this the only way
                    // to get an instance.
                    _instance = new OperationLock();
                }
                return _instance;
            }
        }

        public bool LockedFlg
        {
            get
            {
                return lockedFlg;
            }
            set
            {
                lockedFlg = value;
                // Raised on every assignment, even an unchanged one, so setting true twice
                // notifies subscribers twice.
                onOperationLocked(lockedFlg);
            }
        }

        public delegate void OperationLockedEventHandler(object sender, OperationLockedEventArgs oe);
        public event OperationLockedEventHandler OperationLocked;

        public void onOperationLocked(bool lockedFlg)
        {
            // With no subscribers the event is null and nothing is raised.
            if (OperationLocked != null)
            {
                OperationLocked(this, new OperationLockedEventArgs(lockedFlg));
            }
        }

    }
}

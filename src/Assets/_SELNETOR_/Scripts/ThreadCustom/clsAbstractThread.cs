using System.Threading;
using NSDebug;

namespace NSThreadCustom
{
    // ejecuta un trabajo en un hilo aparte y avisa en el hilo principal cuando termina
    public abstract class clsAbstractThread : clsDebug
    {
        protected enum threadIndex
        {
            thread1,
            thread2
        }

        private Thread thread1;
        private Thread thread2;

        protected virtual void Awake()
        {
        }

        protected void mtdExecuteNewThread(threadIndex argThreadIndex, ThreadPriority argThreadPriority, params object[] arguments)
        {
            Thread tempThread;

            if (argThreadIndex == threadIndex.thread1)
            {
                tempThread = thread1 = new Thread(() => mtdExecuteThread1(arguments));
            }
            else
            {
                tempThread = thread2 = new Thread(() => mtdExecuteThread2(arguments));
            }

            tempThread.Priority = argThreadPriority;
            tempThread.Start();
        }

        // el aviso de fin corre en el primer Update despues de que el hilo termina, nunca desde el hilo
        private void Update()
        {
            if (thread1 != null && !thread1.IsAlive)
            {
                thread1 = null;
                OnThread1Finish();
            }

            if (thread2 != null && !thread2.IsAlive)
            {
                thread2 = null;
                OnThread2Finish();
            }
        }

        protected abstract void mtdExecuteThread1(object[] arguments);

        protected abstract void mtdExecuteThread2(object[] arguments);

        protected abstract void OnThread1Finish();

        protected abstract void OnThread2Finish();
    }
}

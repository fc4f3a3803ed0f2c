#if UNITY_5_3_OR_NEWER
#define UNITY_ANALYTICS_PRESENT
#endif

using NSDebug;
using NSThreadCustom;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.Analytics;

namespace NSAnalyticsManager
{
    public class clsAnalyticsManager : clsAbstractThread
    {
        private TextAsset textsAssetReading;
        private bool isSavingEventsForSend = false;
        private IEnumerator couInstanceLoaderEvents;
        private clsDataBaseList refDataBaseList;
        private bool isLoadingEventsForSend = false;
        //carpeta de los eventos sin enviar; Application solo se lee en el hilo principal
        private string eventsFolderPath;

        IEnumerator[] couInstanceSenderEvents = new IEnumerator[100];

        class clsNewEventCustom
        {
            private string eventName;
            private Dictionary<string, object> eventDictionary = new Dictionary<string, object>();

            public string _eventName
            {
                get
                {
                    return eventName;
                }
                set
                {
                    eventName = value;
                }
            }

            public Dictionary<string, object> _eventDictionary
            {
                get
                {
                    return eventDictionary;
                }
                set
                {
                    eventDictionary = value;
                }
            }
        }

        private List<clsNewEventCustom> eventDataLoadedForSend = new List<clsNewEventCustom>();

        protected override void Awake()
        {
            base.Awake();
            eventsFolderPath = Application.persistentDataPath + "/";
            refDataBaseList = Resources.Load<clsDataBaseList>("AnalyticsManager/clsDataBaseList");
        }

        private void Start()
        {
            couExecuteLoaderEvents();
        }

        public void mtdSendEvent(string argDataBaseName, Dictionary<string, object> argEventdata = null)
        {

            int tempIndexanalyticEvenSender = 0;

            for (tempIndexanalyticEvenSender = 0;
            tempIndexanalyticEvenSender < couInstanceSenderEvents.Length;
            tempIndexanalyticEvenSender++)
            {
                if (couInstanceSenderEvents[tempIndexanalyticEvenSender] == null)
                {
                    couInstanceSenderEvents[tempIndexanalyticEvenSender] = couSenderEvents(tempIndexanalyticEvenSender, argDataBaseName, argEventdata);
                    break;
                }
            }

            if (tempIndexanalyticEvenSender == couInstanceSenderEvents.Length)
            {
                Debug.Log("Demaciados eventos");
                return;
            }

            StartCoroutine(couInstanceSenderEvents[tempIndexanalyticEvenSender]);
        }

        private void mtdSaveEvent(string argDataBaseName, Dictionary<string, object> argEventdata = null)
        {
            mtdPrint(debugSections.section1, "Save events argDataBaseName: " + argDataBaseName);
            string tempFilePath = eventsFolderPath + argDataBaseName + ".txt";

            using (StreamWriter tempStreamWriter = File.AppendText(tempFilePath))
            {
                tempStreamWriter.WriteLine("#");
                tempStreamWriter.WriteLine(argDataBaseName);

                if (argEventdata != null)
                {
                    foreach (var tempDataEvent in argEventdata)
                    {
                        tempStreamWriter.WriteLine(tempDataEvent.Key);

                        object tempObject = tempDataEvent.Value;

                        if (tempObject as string != null)
                        {
                            tempStreamWriter.WriteLine((string)tempObject);
                        }
                        else if (tempObject as float? != null)
                        {
                            tempStreamWriter.WriteLine((float)tempObject);
                        }
                        else if (tempObject as int? != null)
                        {
                            tempStreamWriter.WriteLine((int)tempObject);
                        }
                        else if (tempObject as bool? != null)
                        {
                            tempStreamWriter.WriteLine((bool)tempObject);
                        }

                    }
                }

                tempStreamWriter.Close();
            }

        }

        private void mtdLoadEventsForSend()
        {
            foreach (clsDataBaseList.clsDataBase tempDataBase in refDataBaseList.dataBasesList)
            {

                string tempFilePath = eventsFolderPath + tempDataBase.name + ".txt";

                mtdPrint(debugSections.section1, "LoadEventsData dataBase.name: " + tempDataBase.name);

                //sin eventos guardados todavia
                if (!File.Exists(tempFilePath))
                {
                    continue;
                }

                using (StreamReader tempStreamReader = new StreamReader(tempFilePath))
                {
                    while (tempStreamReader.Peek() != -1)
                    {
                        string tempLineText = tempStreamReader.ReadLine();

                        if (string.Equals(tempLineText, "#"))
                        {
                            clsNewEventCustom tempNewEventCustom = new clsNewEventCustom();

                            tempNewEventCustom._eventName = tempStreamReader.ReadLine();

                            eventDataLoadedForSend.Add(tempNewEventCustom);
                        }
                        else
                        {
                            string tempKeyValueEvent = tempStreamReader.ReadLine();

                            mtdPrint(debugSections.section1, "tempKeyName: " + tempLineText + " tempKeyValue: " + tempKeyValueEvent);

                            eventDataLoadedForSend[eventDataLoadedForSend.Count - 1]._eventDictionary.Add(tempLineText, tempKeyValueEvent);
                        }
                    }

                    tempStreamReader.Close();
                }

                using (StreamWriter tempStreamWriter = new StreamWriter(tempFilePath))
                {
                    tempStreamWriter.Write(string.Empty);
                    tempStreamWriter.Close();
                }
            }
        }

        private void couExecuteLoaderEvents()
        {
            if (couInstanceLoaderEvents != null)
            {
                StopCoroutine(couInstanceLoaderEvents);
            }
            couInstanceLoaderEvents = couLoaderEvents();
            StartCoroutine(couInstanceLoaderEvents);
        }

        protected override void mtdExecuteThread1(object[] arguments)
        {
            if (arguments.Length <= 1)
            {
                mtdSaveEvent((string)arguments[0]);
            }
            else
            {
                mtdSaveEvent((string)arguments[0], (Dictionary<string, object>)arguments[1]);
            }
        }

        protected override void mtdExecuteThread2(object[] arguments)
        {
            mtdLoadEventsForSend();
        }

        protected override void OnThread1Finish()
        {
            mtdPrint(debugSections.section1, "saving events for send Finish");
            isSavingEventsForSend = false;
        }

        protected override void OnThread2Finish()
        {
            isLoadingEventsForSend = false;
        }

        IEnumerator couSenderEvents(int argIndexSenderEvents, string argDataBaseName, Dictionary<string, object> argEventdata = null)
        {
            {
                int tempIntentsCount = 0;
                while (Application.internetReachability == NetworkReachability.NotReachable && tempIntentsCount <= 5)
                {
                    tempIntentsCount++;

                    yield return new WaitForSeconds(2);
                }

                if (tempIntentsCount < 5)
                {
                    if (argEventdata == null)
                    {
                        Analytics.CustomEvent(argDataBaseName);
                    }
                    else
                    {
                        Analytics.CustomEvent(argDataBaseName, argEventdata);
                    }

                    couInstanceSenderEvents[argIndexSenderEvents] = null;
                }
                else
                {
                    while (isSavingEventsForSend)
                    {
                        yield return new WaitForSeconds(0.005f);
                    }

                    isSavingEventsForSend = true;

                    mtdExecuteNewThread(threadIndex.thread1, System.Threading.ThreadPriority.Normal, argDataBaseName, argEventdata);

                    yield return new WaitForSeconds(1);

                    couInstanceSenderEvents[argIndexSenderEvents] = null;
                }
            }
        }

        IEnumerator couLoaderEvents()
        {
            while (true)
            {
                if (Application.internetReachability != NetworkReachability.NotReachable)
                {
                    mtdExecuteNewThread(threadIndex.thread2, System.Threading.ThreadPriority.Normal);

                    isLoadingEventsForSend = true;

                    while (isLoadingEventsForSend)
                    {
                        yield return new WaitForSeconds(1);
                    }

                    foreach (clsNewEventCustom tempEventData in eventDataLoadedForSend)
                    {
                        mtdPrint(debugSections.section2, "Sending dictionary  : eventLoadedForSendName " + tempEventData._eventName);

                        if (tempEventData._eventDictionary.Count == 0)
                        {
                            Analytics.CustomEvent(tempEventData._eventName);
                        }
                        else
                        {
                            Analytics.CustomEvent(tempEventData._eventName, tempEventData._eventDictionary);
                        }
                    }

                    eventDataLoadedForSend.Clear();
                }

                yield return new WaitForSeconds(5);
            }
        }
    }
}

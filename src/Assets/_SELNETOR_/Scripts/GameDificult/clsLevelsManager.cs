using System.Collections.Generic;
using UnityEngine;
using NSFeaturesUpdates;
using NSGamePlay;
using NSPlayerProfile;
using NSSkins;

namespace NSGameDificult
{
    // crea la tabla de nodos de cada nivel
    public class clsLevelsManager : MonoBehaviour
    {
        [SerializeField]
        private GameObject refTutorial; // mensaje que le explica al usuario como unir los nodos

        // tamaño de la tabla, las celdas estan a una unidad de distancia
        [SerializeField]
        private int tableColumns = 5;
        [SerializeField]
        private int tableRows = 7;

        private Random.State seedLastTable;
        private int levelIndexLastTable;

        private clsPlayerProfile refPlayerProfile;

        public Random.State _seedLastTable
        {
            get
            {
                return seedLastTable;
            }
        }

        void Awake()
        {
            refPlayerProfile = GameObject.FindGameObjectWithTag("playerProfile").GetComponent<clsPlayerProfile>();
        }

        public void CheckTutorialLevel()
        {
            refTutorial.SetActive(PlayerPrefs.GetInt("tutorialShowed") == 0);
        }

        public void mtdNextLvlModeTimeTrial()
        {
            mtdLoadLevelIndex(refPlayerProfile._levelIndexModeTimeTrial + FeaturesUpdate._instance._beginLevelReal);
        }

        // vuelve a crear la ultima tabla con la misma semilla
        public void mtdReloadLevel()
        {
            Random.state = seedLastTable;

            mtdLoadLevelIndex(levelIndexLastTable);
        }

        public void mtdLoadLevelIndex(int argLevelIndex)
        {
            mtdClearTable();

            seedLastTable = Random.state;
            levelIndexLastTable = argLevelIndex;

            int tempColorCount = GameObject.FindGameObjectWithTag("SkinsManager").GetComponent<SkinsManager>()._SOSkinActual._arrayColorNodes.Length;

            // color de cada celda de la tabla, 0 es una celda libre
            byte[] tempTable = new byte[tableColumns * tableRows];
            List<int> tempCellsNodes = new List<int>();

            int tempCellBegin = Random.Range(0, tempTable.Length);
            tempTable[tempCellBegin] = (byte)tempColorCount;
            tempCellsNodes.Add(tempCellBegin);

            // cada division cambia un nodo de color c por dos nodos vecinos de color c - 1,
            // unirlos en el orden contrario deja un solo nodo, asi toda tabla se puede limpiar
            for (int tempSplit = 0; tempSplit <= argLevelIndex; tempSplit++)
            {
                List<int[]> tempSplitOptions = new List<int[]>();

                foreach (int tempCell in tempCellsNodes)
                {
                    if (tempTable[tempCell] > 1)
                    {
                        foreach (int tempCellNeighbour in mtdFreeNeighbours(tempTable, tempCell))
                        {
                            tempSplitOptions.Add(new int[] { tempCell, tempCellNeighbour });
                        }
                    }
                }

                if (tempSplitOptions.Count == 0)
                {
                    break;
                }

                int[] tempSplitOption = tempSplitOptions[Random.Range(0, tempSplitOptions.Count)];

                tempTable[tempSplitOption[0]]--;
                tempTable[tempSplitOption[1]] = tempTable[tempSplitOption[0]];
                tempCellsNodes.Add(tempSplitOption[1]);
            }

            GameObject tempNodeColorPrefab = (GameObject)Resources.Load("prefabs/" + "nodeColor");

            for (int i = 0; i < tempCellsNodes.Count; i++)
            {
                Vector3 tempPosition = new Vector3(tempCellsNodes[i] / tableRows - (tableColumns - 1) / 2f, tempCellsNodes[i] % tableRows - (tableRows - 1) / 2f, 0);

                clsNodeColor tempNodeColorScript = Instantiate(tempNodeColorPrefab, tempPosition, Quaternion.identity).GetComponent<clsNodeColor>();

                tempNodeColorScript._nodeColor = tempTable[tempCellsNodes[i]];
                tempNodeColorScript.mtdExecuteAnimationAppear(i * 0.05f);
            }
        }

        // quita los nodos de la tabla anterior y su ultima jugada
        private void mtdClearTable()
        {
            foreach (GameObject tempNodeColor in GameObject.FindGameObjectsWithTag("nodeColor"))
            {
                Destroy(tempNodeColor);
            }

            clsLastPlayReload tempLastPlayReload = FindObjectOfType<clsLastPlayReload>();

            if (tempLastPlayReload != null)
            {
                Destroy(tempLastPlayReload.gameObject);
            }
        }

        // celdas libres arriba, abajo, a la izquierda y a la derecha
        private List<int> mtdFreeNeighbours(byte[] argTable, int argCell)
        {
            List<int> tempNeighbours = new List<int>();
            int tempColumn = argCell / tableRows;
            int tempRow = argCell % tableRows;

            if (tempRow + 1 < tableRows && argTable[argCell + 1] == 0)
            {
                tempNeighbours.Add(argCell + 1);
            }
            if (tempRow > 0 && argTable[argCell - 1] == 0)
            {
                tempNeighbours.Add(argCell - 1);
            }
            if (tempColumn > 0 && argTable[argCell - tableRows] == 0)
            {
                tempNeighbours.Add(argCell - tableRows);
            }
            if (tempColumn + 1 < tableColumns && argTable[argCell + tableRows] == 0)
            {
                tempNeighbours.Add(argCell + tableRows);
            }

            return tempNeighbours;
        }
    }
}

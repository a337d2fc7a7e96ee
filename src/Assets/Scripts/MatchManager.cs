using System;
using UnityEngine;
using UnityEngine.UI;

public class MatchManager : MonoBehaviour
{
    // 1. Declaración de integer variables
    public int _rowsToCheck;
    public int _columnsToCheck;
    public int allNodes;
    public int connectedNodes;
    public bool fullyconnected;
    public CollisionDetector[] myScripts; //the rotating sprites stored in an array
    public Text LevelNumber; //Texto de pantalla complete para introducir el nombre
    public GameObject FileGO; //El GameObject completo
    public Text FileText; //El campo donde esta el texto

    public bool active;
    public Text Node;
    public Sprite[] foco = new Sprite[2];

    /// <summary>
    /// Set in Awake, so with more than one MatchManager the last one to wake is the one other
    /// scripts reach.
    /// </summary>
    public static MatchManager mmInstance { get; set; } //variable publica de estatico el cual pasa por todos los scripts dentro de RaycastManager
    
    private void Awake()
    {
        mmInstance = this;
    }

    // 7. Esta funcion checkea todos los pedazitos de I que esten conectados
    public void CheckMatches()
    {

        // Sides are indexed 0 top, 1 right, 2 bottom, 3 left. A cell's side 1 is compared with
        // side 3 of the next cell, and its side 2 with side 0 of the cell one row down. A side
        // counts only when both facing values are true. A non-battery cell gets energy when any
        // counted neighbour has EnergyState set. Cells are visited in a fixed order: corners and
        // edges first, then inner cells. A neighbour visited earlier in this call passes its new
        // state, while a later one passes the state left by the previous call, so a long path may
        // need several calls to light up. The board needs at least two columns, since the corner
        // blocks read index 1 and _columnsToCheck - 2.
        myScripts[0].ConnectedNodes = 0;
        // Reset before each cell so one cell's energy never carries into the next.
        bool EnergyStateLocal = false;

        if (myScripts[0].sidevalues[1] == myScripts[1].sidevalues[3] && myScripts[0].sidevalues[1])//This is the square on the top left von corner
        {
            myScripts[0].ConnectedNodes++;
            
            if (!myScripts[0].IamBattery && myScripts[1].EnergyState)
            {
                EnergyStateLocal = true;
            }

        }

        // The check of the cell below is guarded by _rowsToCheck > 1 because on a single-row board
        // index _columnsToCheck lies past the end of myScripts.
        if (_rowsToCheck > 1 && myScripts[0].sidevalues[2] == myScripts[_columnsToCheck].sidevalues[0]  && myScripts[0].sidevalues[2])//This is the square on the top left von corner
        {
            myScripts[0].ConnectedNodes++;

            if (!myScripts[0].IamBattery && myScripts[_columnsToCheck].EnergyState)
            {
                EnergyStateLocal = true;
            }
        }

        // Batteries keep the EnergyState they already have; only other pieces are overwritten.
        if (!myScripts[0].IamBattery)
        {
            myScripts[0].EnergyState = EnergyStateLocal;
        }

        //This is the squares on the top line, minus squares on the corner
        for (int i = 1; i < _columnsToCheck - 1; i++)
        {
            myScripts[i].ConnectedNodes = 0;
        }

        // Top row without its corners, indices 1 to _columnsToCheck - 2. With two columns this
        // loop is empty.
        for (int i = 1; i < _columnsToCheck - 1; i++)
        {
            EnergyStateLocal = false;

            if (myScripts[i].sidevalues[3] == myScripts[i - 1].sidevalues[1] && myScripts[i].sidevalues[3])//This is the square on the top line, minus squares on the corner
            {
                myScripts[i].ConnectedNodes++;
                if (!myScripts[i].IamBattery && myScripts[i - 1].EnergyState)
                {
                    EnergyStateLocal = true;
                }
            }

            if (myScripts[i].sidevalues[1] == myScripts[i + 1].sidevalues[3] && myScripts[i].sidevalues[1])//This is the square on the top line, minus squares on the corner
            {
                myScripts[i].ConnectedNodes++;
                if (!myScripts[i].IamBattery && myScripts[i + 1].EnergyState)
                {
                    EnergyStateLocal = true;
                }
            }

            if (_rowsToCheck > 1 && myScripts[i].sidevalues[2] == myScripts[i + _columnsToCheck].sidevalues[0]  && myScripts[i].sidevalues[2])//This is the square on the top line, minus squares on the corner
            {
                myScripts[i].ConnectedNodes++;
                if (!myScripts[i].IamBattery && myScripts[i + _columnsToCheck].EnergyState)
                {
                    EnergyStateLocal = true;
                }
            }

            if (!myScripts[i].IamBattery)
            {
                myScripts[i].EnergyState = EnergyStateLocal;
            }

        }

        // The top-right corner is index _columnsToCheck - 1. Its left neighbour is _columnsToCheck
        // - 2 and the cell below is 2 * _columnsToCheck - 1.
        myScripts[_columnsToCheck - 1].ConnectedNodes = 0;
        EnergyStateLocal = false;

        if (myScripts[_columnsToCheck - 1].sidevalues[3] == myScripts[_columnsToCheck - 2].sidevalues[1] && myScripts[_columnsToCheck - 1].sidevalues[3])//This is the Top Right Corner
        {
            myScripts[_columnsToCheck - 1].ConnectedNodes++;
            if (!myScripts[_columnsToCheck - 1].IamBattery && myScripts[_columnsToCheck - 2].EnergyState)
            {
                EnergyStateLocal = true;
            }

        }

        if (_rowsToCheck > 1 && myScripts[_columnsToCheck - 1].sidevalues[2] == myScripts[(_columnsToCheck - 1) + _columnsToCheck].sidevalues[0]  && myScripts[_columnsToCheck - 1].sidevalues[2])//This is the Top Right Corner
        {
            myScripts[_columnsToCheck - 1].ConnectedNodes++;
            if (!myScripts[_columnsToCheck - 1].IamBattery && myScripts[(_columnsToCheck - 1) + _columnsToCheck].EnergyState)
            {
                EnergyStateLocal = true;
            }
        }

        if (!myScripts[_columnsToCheck - 1].IamBattery)
        {
            myScripts[_columnsToCheck - 1].EnergyState = EnergyStateLocal;
        }

        if (_rowsToCheck >= 3)
        {
            // Left column without corners: indices _columnsToCheck, 2 * _columnsToCheck, up to
            // (_rowsToCheck - 2) * _columnsToCheck. A 4 by 4 board gives 4 and 8. This only runs
            // with three or more rows, since two rows have no middle row.
            for (int j = _columnsToCheck; j <= (_rowsToCheck - 2) * _columnsToCheck; j += _columnsToCheck)
            {
                myScripts[j].ConnectedNodes = 0;
            }

            for (int j = _columnsToCheck; j <= (_rowsToCheck - 2) * _columnsToCheck; j += _columnsToCheck)
            {
                EnergyStateLocal = false;

                if (myScripts[j].sidevalues[1] == myScripts[j + 1].sidevalues[3] && myScripts[j].sidevalues[1])//This is the squares on the first column, minus corners
                {
                    myScripts[j].ConnectedNodes++;
                    if (!myScripts[j].IamBattery && myScripts[j + 1].EnergyState)
                    {
                        EnergyStateLocal = true;
                    }
                }

                if (myScripts[j].sidevalues[0] == myScripts[j - _columnsToCheck].sidevalues[2] && myScripts[j].sidevalues[0])//This is the squares on the first column, minus corners
                {
                    myScripts[j].ConnectedNodes++;
                    if (!myScripts[j].IamBattery && myScripts[j - _columnsToCheck].EnergyState)
                    {
                        EnergyStateLocal = true;
                    }
                }

                if (myScripts[j].sidevalues[2] == myScripts[j + _columnsToCheck].sidevalues[0]  && myScripts[j].sidevalues[2])//This is the squares on the first column, minus corners
                {
                    myScripts[j].ConnectedNodes++;
                    if (!myScripts[j].IamBattery && myScripts[j + _columnsToCheck].EnergyState)
                    {
                        EnergyStateLocal = true;
                    }
                }

                if (!myScripts[j].IamBattery)
                {
                    myScripts[j].EnergyState = EnergyStateLocal;
                }

            }
        }

        if (_rowsToCheck >= 3)
        {
            // Right column without corners, the same rows shifted by _columnsToCheck - 1. In a 4
            // by 4 board these are indices 7 and 11.
            for (int j = _columnsToCheck + (_columnsToCheck - 1); j <= (_rowsToCheck - 2) * _columnsToCheck + (_columnsToCheck - 1); j += _columnsToCheck)
            {
                myScripts[j].ConnectedNodes = 0;
            }

            for (int j = _columnsToCheck + (_columnsToCheck - 1); j <= (_rowsToCheck - 2) * _columnsToCheck + (_columnsToCheck - 1); j += _columnsToCheck)
            {
                EnergyStateLocal = false;
                 
                if (myScripts[j].sidevalues[3] == myScripts[j - 1].sidevalues[1] && myScripts[j].sidevalues[3])//This is the squares on the last column, minus corners
                {
                    myScripts[j].ConnectedNodes++;
                    if (!myScripts[j].IamBattery && myScripts[j - 1].EnergyState)
                    {
                        EnergyStateLocal = true;
                    }
                }

                if (myScripts[j].sidevalues[0] == myScripts[j - _columnsToCheck].sidevalues[2] && myScripts[j].sidevalues[0])//This is the squares on the last column, minus corners
                {
                    myScripts[j].ConnectedNodes++;
                    if (!myScripts[j].IamBattery && myScripts[j - _columnsToCheck].EnergyState)
                    {
                        EnergyStateLocal = true;
                    }
                }

                if (myScripts[j].sidevalues[2] == myScripts[j + _columnsToCheck].sidevalues[0]  && myScripts[j].sidevalues[2])//This is the squares on the last column, minus corners
                {
                    myScripts[j].ConnectedNodes++;
                    if (!myScripts[j].IamBattery && myScripts[j + _columnsToCheck].EnergyState)
                    {
                        EnergyStateLocal = true;
                    }
                }

                if (!myScripts[j].IamBattery)
                {
                    myScripts[j].EnergyState = EnergyStateLocal;
                }

            }
        }

        // The bottom-left corner is the first cell of the last row, (_rowsToCheck - 1) *
        // _columnsToCheck. With one row this is index 0 again, and its count is reset and rebuilt
        // here from the right side only, replacing what the top-left block wrote.
        myScripts[(_rowsToCheck - 1) * _columnsToCheck].ConnectedNodes = 0;
        EnergyStateLocal = false;

        if (myScripts[(_rowsToCheck - 1) * _columnsToCheck].sidevalues[1] == myScripts[((_rowsToCheck - 1) * _columnsToCheck) + 1].sidevalues[3] && myScripts[(_rowsToCheck - 1) * _columnsToCheck].sidevalues[1])//This is the square on the bottom left corner
        {
            myScripts[(_rowsToCheck - 1) * _columnsToCheck].ConnectedNodes++;
            if (!myScripts[(_rowsToCheck - 1) * _columnsToCheck].IamBattery && myScripts[((_rowsToCheck - 1) * _columnsToCheck) + 1].EnergyState)
            {
                EnergyStateLocal = true;
            }
        }

        if (_rowsToCheck > 1 && myScripts[(_rowsToCheck - 1) * _columnsToCheck].sidevalues[0] == myScripts[((_rowsToCheck - 1) * _columnsToCheck) - _columnsToCheck].sidevalues[2]  && myScripts[(_rowsToCheck - 1) * _columnsToCheck].sidevalues[0])//This is the square on the bottom left corner
        {
            myScripts[(_rowsToCheck - 1) * _columnsToCheck].ConnectedNodes++;
            if (!myScripts[(_rowsToCheck - 1) * _columnsToCheck].IamBattery && myScripts[((_rowsToCheck - 1) * _columnsToCheck) - _columnsToCheck].EnergyState)
            {
                EnergyStateLocal = true;
            }
        }

        if (!myScripts[(_rowsToCheck - 1) * _columnsToCheck].IamBattery)
        {
            myScripts[(_rowsToCheck - 1) * _columnsToCheck].EnergyState = EnergyStateLocal;
        }

        // The bottom-right corner is the last index. With one row it is the same cell as the
        // top-right corner and is recomputed the same way.
        myScripts[_columnsToCheck * _rowsToCheck - 1].ConnectedNodes = 0;
        EnergyStateLocal = false;

        if (myScripts[_columnsToCheck * _rowsToCheck - 1].sidevalues[3] == myScripts[(_columnsToCheck * _rowsToCheck) - 2].sidevalues[1] && myScripts[_columnsToCheck * _rowsToCheck - 1].sidevalues[3])//This is the square on the bottom right corner
        {
            myScripts[_columnsToCheck * _rowsToCheck - 1].ConnectedNodes++;

            if (!myScripts[_columnsToCheck * _rowsToCheck - 1].IamBattery && myScripts[(_columnsToCheck * _rowsToCheck) - 2].EnergyState)
            {
                EnergyStateLocal = true;
            }
        }

        if (_rowsToCheck > 1 && myScripts[_columnsToCheck * _rowsToCheck - 1].sidevalues[0] == myScripts[(_columnsToCheck * _rowsToCheck) - 1 - _columnsToCheck].sidevalues[2]  && myScripts[_columnsToCheck * _rowsToCheck - 1].sidevalues[0])//This is the square on the bottom right corner
        {
            myScripts[_columnsToCheck * _rowsToCheck - 1].ConnectedNodes++;
            if (!myScripts[_columnsToCheck * _rowsToCheck - 1].IamBattery && myScripts[(_columnsToCheck * _rowsToCheck) - 1 - _columnsToCheck].EnergyState)
            {
                EnergyStateLocal = true;
            }
        }

        if (!myScripts[_columnsToCheck * _rowsToCheck - 1].IamBattery)
        {
            myScripts[_columnsToCheck * _rowsToCheck - 1].EnergyState = EnergyStateLocal;
        }

        //This is the squares on the bottom line, minus squares on the corner
        for (int k = (_rowsToCheck - 1) * _columnsToCheck + 1; k <= (_columnsToCheck * _rowsToCheck) - 2; k++)
        {
            myScripts[k].ConnectedNodes = 0;
        }

        // Bottom row without corners, from (_rowsToCheck - 1) * _columnsToCheck + 1 to the
        // second-to-last index. With one row these are the top-row cells again, recounted without
        // a cell below.
        for (int k = (_rowsToCheck - 1) * _columnsToCheck + 1; k <= (_columnsToCheck * _rowsToCheck) - 2; k++)
        {
            EnergyStateLocal = false;

            if (myScripts[k].sidevalues[3] == myScripts[k - 1].sidevalues[1] && myScripts[k].sidevalues[3])//This is the square on the bottom line, minus squares on the corner
            {
                myScripts[k].ConnectedNodes++;

                if (!myScripts[k].IamBattery && myScripts[k - 1].EnergyState)
                {
                    EnergyStateLocal = true;
                }
            }

            if (myScripts[k].sidevalues[1] == myScripts[k + 1].sidevalues[3] && myScripts[k].sidevalues[1])//This is the square on the bottom line, minus squares on the corner
            {
                myScripts[k].ConnectedNodes++;

                if (!myScripts[k].IamBattery && myScripts[k + 1].EnergyState)
                {
                    EnergyStateLocal = true;
                }
            }

            if (_rowsToCheck > 1 && myScripts[k].sidevalues[0] == myScripts[k - _columnsToCheck].sidevalues[2]  && myScripts[k].sidevalues[0])
            {
                myScripts[k].ConnectedNodes++;

                if (!myScripts[k].IamBattery && myScripts[k - _columnsToCheck].EnergyState)
                {
                    EnergyStateLocal = true;
                }
            }

            if (!myScripts[k].IamBattery)
            {
                myScripts[k].EnergyState = EnergyStateLocal;
            }
        }

        // Even when only the column test passes, the loops below stay empty with fewer than three
        // rows, because j stops before _rowsToCheck - 2. They never reach a border cell.
        if (_rowsToCheck >= 3 || _columnsToCheck >= 3)
        {
            for (int j = 0; j < _rowsToCheck - 2; j++)
            {
                // Inner columns 1 to _columnsToCheck - 2 of row j + 1. A 4 by 4 board gives 5 and
                // 6 for j = 0, then 9 and 10 for j = 1. With two columns the range is empty.
                for (int i = (_columnsToCheck + 1) + _columnsToCheck * j; i <= (_columnsToCheck + (_columnsToCheck - 2)) + _columnsToCheck * j; i++)
                {
                    myScripts[i].ConnectedNodes = 0;
                }
            }

            for (int j = 0; j < _rowsToCheck - 2; j++)
            {
                for (int i = (_columnsToCheck + 1) + _columnsToCheck * j; i <= (_columnsToCheck + (_columnsToCheck - 2)) + _columnsToCheck * j; i++)
                {
                    EnergyStateLocal = false;

                    if (myScripts[i].sidevalues[1] == myScripts[i + 1].sidevalues[3] && myScripts[i].sidevalues[1])//This is the inner squares
                    {
                        myScripts[i].ConnectedNodes++;
                        if (!myScripts[i].IamBattery && myScripts[i + 1].EnergyState)
                        {
                            EnergyStateLocal = true;
                        }
                    }

                    if (myScripts[i].sidevalues[3] == myScripts[i - 1].sidevalues[1] && myScripts[i].sidevalues[3])//This is the inner squares
                    {
                        myScripts[i].ConnectedNodes++;
                        if (!myScripts[i].IamBattery && myScripts[i - 1].EnergyState)
                        {
                            EnergyStateLocal = true;
                        }
                    }

                    if (myScripts[i].sidevalues[0] == myScripts[i - _columnsToCheck].sidevalues[2] && myScripts[i].sidevalues[0])//This is the inner squares
                    {
                        myScripts[i].ConnectedNodes++;
                        if (!myScripts[i].IamBattery && myScripts[i - _columnsToCheck].EnergyState)
                        {
                            EnergyStateLocal = true;
                        }
                    }

                    if (myScripts[i].sidevalues[2] == myScripts[i + _columnsToCheck].sidevalues[0]  && myScripts[i].sidevalues[2])
                    {
                        myScripts[i].ConnectedNodes++;
                        if (!myScripts[i].IamBattery && myScripts[i + _columnsToCheck].EnergyState)
                        {
                            EnergyStateLocal = true;
                        }
                    }

                    if (!myScripts[i].IamBattery)
                    {
                        myScripts[i].EnergyState = EnergyStateLocal;
                    }

                }

            }
        }

        //Count those that have energy out of all
        allNodes = 0;
        connectedNodes = 0;
        for (int z = 0; z < myScripts.Length; z++)
        {
            // TotalNodes comes from each piece, and the counted connected sides are summed against
            // it. For example, 5 counted out of 12 shows "5 / 12".
            allNodes += myScripts[z].TotalNodes;
            connectedNodes += myScripts[z].ConnectedNodes;
        }
        Node.text = connectedNodes + " / " + allNodes;

        // An empty board, 0 / 0, is never reported as fully connected.
        if (connectedNodes == allNodes && connectedNodes != 0)
        {
            fullyconnected = true;
            Debug.Log("fullyconnected");
        }
        else
        {
            fullyconnected = false;
        }

        // This test has no zero check, so a 0 / 0 board still gives foco[1] to every piece tagged
        // "foco" while fullyconnected stays false.
        if (connectedNodes == allNodes)
        {
            for (int i = 0; i < myScripts.Length; i++)
            {
                if (myScripts[i].tag == "foco")
                {
                    myScripts[i].gameObject.GetComponent<SpriteRenderer>().sprite = foco[1];
                }
            }
        }
        else
        {
            for (int i = 0; i < myScripts.Length; i++)
            {
                if (myScripts[i].tag == "foco")
                {
                    myScripts[i].gameObject.GetComponent<SpriteRenderer>().sprite = foco[0];
                }
            }
        }
    }

    //2. Funcion que podemos llamar cuando queramos para actualizar las referencias de los objetos en la escena
    public void AssignReference()
    {
        // Takes the first rows × columns pieces found. Fewer than that throws an
        // index-out-of-range error, and any extra pieces are left out.
        CollisionDetector[] referencesFound = FindObjectsOfType(typeof(CollisionDetector)) as CollisionDetector[]; //buscamos todos los objetos con la funcion collision detector y los guardamos en un array 
        // The size comes from GridCreator's _rows and _columns, but CheckMatches indexes by
        // _rowsToCheck and _columnsToCheck, so both pairs must agree.
        myScripts = new CollisionDetector[GridCreator.gcInstance._rows * GridCreator.gcInstance._columns];
        for (int i = 0; i < GridCreator.gcInstance._rows * GridCreator.gcInstance._columns; i++)
        {
            myScripts[i] = referencesFound[i]; //reasignamos la referencia en el array con lo que tenemos en el array de referencias encontradas
        }

        // Each index's grid position comes from this reversed find order. CheckMatches and SaveIt
        // both read it as top-left first, row by row.
        Array.Reverse(myScripts);

        //at the end check the mathes
        CheckMatches();
    }

    //8. Esta funcion destruye todo los pedazos escenificados en la escena
    public void DeleteAll()
    {
        // Destroy takes effect at the end of the frame. myScripts is not cleared, so afterwards
        // its entries refer to destroyed pieces.
        for (int i = 0; i < myScripts.Length; i++)
        {
            // Any exception, such as from an entry that is already gone, is dropped so the
            // remaining pieces are still destroyed.
            try
            {
                Destroy(myScripts[i].gameObject);
            }
            catch (Exception)
            { }
        }
    }

    #region Guardado y lectura del Nivel

    //4. Al apretar el boton de Leer Mapa nos lee el mapa que hemos autogenerado
    public void SaveIt()
    {
        //We want to create a string that reads the amount of rows, amount or columns, and then the names of every object in a certain order
        string saveFile = string.Empty;

        // The format is rows|columns followed by one type|rotation pair per cell, in myScripts
        // order. Types are Codo 0, Bateria 1, Cruz 2, Foco 3, Linea 4, Tee 5 and Vacio 6.
        // Rotations 0, 90, 180 and 270 map to 0 to 3. For example, a one-row board with Foco 0
        // then Codo 90 saves "1|2|3|0|0|1".
        saveFile += _rowsToCheck + "|" + _columnsToCheck;

        // The type is chosen by exact sprite name. A name matching none of these appends nothing,
        // so the pair count falls short of rows × columns and later pairs shift position.
        for (int i = 0; i < myScripts.Length; i++)
        {
            if (myScripts[i].GetComponent<SpriteRenderer>().sprite.name == "Foco 0")
            {
                saveFile += "|3|0";
            }
            else if (myScripts[i].GetComponent<SpriteRenderer>().sprite.name == "Foco 90")
            {
                saveFile += "|3|1";
            }
            else if (myScripts[i].GetComponent<SpriteRenderer>().sprite.name == "Foco 180")
            {
                saveFile += "|3|2";
            }
            else if (myScripts[i].GetComponent<SpriteRenderer>().sprite.name == "Foco 270")
            {
                saveFile += "|3|3";
            }
            else if (myScripts[i].GetComponent<SpriteRenderer>().sprite.name == "Codo 0")
            {
                saveFile += "|0|0";
            }
            else if (myScripts[i].GetComponent<SpriteRenderer>().sprite.name == "Codo 90")
            {
                saveFile += "|0|1";
            }
            else if (myScripts[i].GetComponent<SpriteRenderer>().sprite.name == "Codo 180")
            {
                saveFile += "|0|2";
            }
            else if (myScripts[i].GetComponent<SpriteRenderer>().sprite.name == "Codo 270")
            {
                saveFile += "|0|3";
            }
            else if (myScripts[i].GetComponent<SpriteRenderer>().sprite.name == "Bateria 0")
            {
                saveFile += "|1|0";
            }
            else if (myScripts[i].GetComponent<SpriteRenderer>().sprite.name == "Bateria 90")
            {
                saveFile += "|1|1";
            }
            else if (myScripts[i].GetComponent<SpriteRenderer>().sprite.name == "Bateria 180")
            {
                saveFile += "|1|2";
            }
            else if (myScripts[i].GetComponent<SpriteRenderer>().sprite.name == "Bateria 270")
            {
                saveFile += "|1|3";
            }
            else if (myScripts[i].GetComponent<SpriteRenderer>().sprite.name == "Tee 0")
            {
                saveFile += "|5|0";
            }
            else if (myScripts[i].GetComponent<SpriteRenderer>().sprite.name == "Tee 90")
            {
                saveFile += "|5|1";
            }
            else if (myScripts[i].GetComponent<SpriteRenderer>().sprite.name == "Tee 180")
            {
                saveFile += "|5|2";
            }
            else if (myScripts[i].GetComponent<SpriteRenderer>().sprite.name == "Tee 270")
            {
                saveFile += "|5|3";
            }
            else if (myScripts[i].GetComponent<SpriteRenderer>().sprite.name == "Linea 0")
            {
                saveFile += "|4|0";
            }
            else if (myScripts[i].GetComponent<SpriteRenderer>().sprite.name == "Linea 90")
            {
                saveFile += "|4|1";
            }
            else if (myScripts[i].GetComponent<SpriteRenderer>().sprite.name == "Cruz 0")
            {
                saveFile += "|2|0";
            }
            else if (myScripts[i].GetComponent<SpriteRenderer>().sprite.name == "Vacio 0")
            {
                saveFile += "|6|0";
            }
        }

        Debug.Log(saveFile);
        FileText.text = saveFile;

        // Stored under "Level" followed by the text in LevelNumber, e.g. "Level3".
        ReadJson.RJsonInstance.InsertLevel("Level" + LevelNumber.text, saveFile);
    }

    //7. Esta funcion llama al boton de ocultar, y hace el archivo visible o invisible en pantalla.
    public void HideIt()
    {
        // active is true while the panel is hidden, and each call flips both. Show runs the same
        // toggle, so it also hides an open panel.
        if (active)
        {
            FileGO.SetActive(true);
            active = false;
        }
        else
        {
            FileGO.SetActive(false);
            active = true;
        }
    }

    public void Show()
    {
        if (active)
        {
            FileGO.SetActive(true);
            active = false;
        }
        else
        {
            FileGO.SetActive(false);
            active = true;
        }
    }

    #endregion
}

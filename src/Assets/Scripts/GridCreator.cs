/*
 * Builds a board of tile clones from a flat string array. The first two entries give rows and
 * columns, and each cell then takes a pair of piece index and quarter-turn count, read row by row.
 * CreateGrid sizes cells from the camera view and screen aspect, fills column and row centre
 * tables, and rescales all seven prefabs to one cell. It then writes each cell's open sides and
 * coordinates onto the prefab before cloning it. Other scripts reach it through the static
 * gcInstance set in Awake, and MatchManager receives the board size only after every piece exists.
 */
using UnityEngine;
using UnityEngine.UI;
using LitJson;

public class GridCreator : MonoBehaviour {

    /// <summary>
    /// Holds the most recently awoken instance; the level loaders call CreateGrid through it, so it
    /// is null until Awake has run.
    /// </summary>
    public static GridCreator gcInstance { get; set; }
    /// <summary>
    /// Board size from the last CreateGrid call; each must be at most 15 to fit the position
    /// tables.
    /// </summary>
    public int _rows;
    public int _columns;
    public Text GridScaler;
    public GameObject[] keyPiecePrefabs = new GameObject[7];

    /// <summary>
    /// Centre x of each column and centre y of each row, filled by CreateGrid; the fixed length of
    /// 15 caps rows and columns, and entries past the current size keep values from earlier boards.
    /// </summary>
    private float[] positionX = new float[15];
    private float[] positionY = new float[15];

    void Awake()
    {
        gcInstance = this;
    }
    
    
    /// <summary>
    /// Expects arr to hold at least 2 + 2 * rows * columns entries, all integer text. A short array
    /// throws IndexOutOfRangeException in the cell loop, and non-numeric text throws
    /// FormatException from int.Parse, possibly after some pieces were already created.
    /// </summary>
    public void CreateGrid(string[] arr)
    {
        
        float gridScale;

        // An empty box means the default 0.9; any other text must parse as a float or float.Parse
        // throws.
        if(GridScaler.text!=string.Empty)
        {
            gridScale=float.Parse(GridScaler.text);
        } else { gridScale=0.9f; }

        // Rows come first in arr and columns second; BTNCREATE builds its array in that order.
        _rows = int.Parse(arr[0]);
        _columns = int.Parse(arr[1]);

        // Width of the prefab 0 sprite in world units; the scale derived from it is later given to
        // every prefab, so other sprites are sized relative to this one.
        float tilex = keyPiecePrefabs[0].gameObject.GetComponent<SpriteRenderer>().sprite.bounds.size.x;

        // Visible world height is twice the orthographic size, shrunk by gridScale; size 5 with
        // scale 0.9 gives 9 units.
        double height = Camera.main.orthographicSize * 2d * gridScale;
        // Width follows the screen aspect and is multiplied by gridScale a second time; 9 units
        // high on 1920x1080 with 0.9 gives 9 / 1080 * 1920 * 0.9 = 14.4 units.
        double width = height / Screen.height * Screen.width * gridScale;



        // Half of one cell width: the board width split across columns, then halved so centres sit
        // half a cell in from the edge; width 10 with 5 columns gives 1.
        float _s_tilex = (float)width / _columns / 2;
        // The first column centre is half a cell right of the left edge, and each next one is a
        // full cell further; width 10 with 5 columns gives -4, -2, 0, 2, 4, centred on x = 0.
        positionX[0] = 0 - (float)width / 2 + _s_tilex;
        for (int i = 1; i < _columns; i++)
        {
           positionX[i] = (positionX[i - 1]) + _s_tilex * 2;
        }

        //DISTRIBUCION EN Y ESTO ES LO QUE LLENA EL ARREGLO CON LAS POSICIONES
        if (_rows % 2 == 0)
        {
            // The top row centre is (rows - 1) half-cells above zero, and rows step down one cell,
            // so the board is centred on y = 0; 4 rows with half-cell 1 give 3, 1, -1, -3. Rows
            // use the column-based cell size, so cells stay square.
            positionY[0] = _rows * _s_tilex - _s_tilex;
            for (int i = 1; i < _rows; i++)
            {
                positionY[i] = positionY[i - 1] - _s_tilex * 2;
            }
        }
        else
        {
            // (rows - 1) / 2 is integer division but exact for odd rows, so this gives the same
            // top value as the even branch; 3 rows with half-cell 1 give 2, 0, -2.
            positionY[0] = (_rows - 1) / 2 * (_s_tilex * 2);
            for (int i = 1; i < _rows; i++)
            {
                positionY[i] = positionY[i - 1] - _s_tilex * 2;
            }
        }



        // The scale makes the sprite exactly one cell wide (cell width divided by sprite width),
        // equal in x and y; width 10, 5 columns and a 2-unit sprite give scale 1.
        keyPiecePrefabs[0].transform.localScale = new Vector3((float)width / tilex * (1f / _columns), (float)width / tilex * (1f / _columns) * 1f, 1f);


        /*
        ESTO ES PARA PONER TODAS LAS LOSETAS CON LA MISMA SCALA, ESTO PORQUE LA LOSETA DE AQUI NO SE USA EN EL TABLERO
        PERO EN EL MODO EDICION ES NECESARIO DAR CLICK EN CUALQUIER LADO PARA PONER PIEZAS
        */
        keyPiecePrefabs[1].transform.localScale = keyPiecePrefabs[0].transform.localScale;
        keyPiecePrefabs[2].transform.localScale = keyPiecePrefabs[0].transform.localScale;
        keyPiecePrefabs[3].transform.localScale = keyPiecePrefabs[0].transform.localScale;
        keyPiecePrefabs[4].transform.localScale = keyPiecePrefabs[0].transform.localScale;
        keyPiecePrefabs[5].transform.localScale = keyPiecePrefabs[0].transform.localScale;
        keyPiecePrefabs[6].transform.localScale = keyPiecePrefabs[0].transform.localScale;
        float lossize = keyPiecePrefabs[0].transform.localScale.x;
        // width / tilex * tilex reduces to width, so prefab 0 sits at x = width minus five scaled
        // units, keeping its y and taking z = 1.
        keyPiecePrefabs[0].transform.localPosition = new Vector3(((float)width / tilex * tilex) - (lossize * 5), keyPiecePrefabs[0].transform.localPosition.y, 1);



        // Cell pairs start after the row and column counts; cell (row j, column i) reads arr[2 + 2
        // * (j * columns + i)] and the entry after it, since counter advances by two per cell.
        int counter = 2;
        for (int j = 0; j < _rows; j++)
        {
            for (int i = 0; i < _columns; i++)
            {
                // A value outside 0 to 6 indexes past keyPiecePrefabs and throws.
                int pieceValue = int.Parse(arr[counter]);
                int rotationValue = int.Parse(arr[counter + 1]);
                
                // The four sidevalues flags are up, right, down and left after the piece turns
                // rotationValue quarter turns, so each step moves the open sides one place round.
                // Piece 0 is open down and left at 0, right and down at 1, up and right at 2, and
                // up and left at 3. Pieces 2 and 6, and rotations outside 0 to 3, set no flags
                // here and keep whatever the prefab already holds.
                if (rotationValue == 0)
                {
                    if (pieceValue == 0)
                    {
                        keyPiecePrefabs[pieceValue].GetComponent<CollisionDetector>().sidevalues[0] = false;//pieza en up;
                        keyPiecePrefabs[pieceValue].GetComponent<CollisionDetector>().sidevalues[1] = false;//pieza en right
                        keyPiecePrefabs[pieceValue].GetComponent<CollisionDetector>().sidevalues[2] = true;//pieza en down;
                        keyPiecePrefabs[pieceValue].GetComponent<CollisionDetector>().sidevalues[3] = true;//pieza en left;
                    }
                    if (pieceValue == 1)
                    {
                        keyPiecePrefabs[pieceValue].GetComponent<CollisionDetector>().sidevalues[0] = true;
                        keyPiecePrefabs[pieceValue].GetComponent<CollisionDetector>().sidevalues[1] = false;
                        keyPiecePrefabs[pieceValue].GetComponent<CollisionDetector>().sidevalues[2] = false;
                        keyPiecePrefabs[pieceValue].GetComponent<CollisionDetector>().sidevalues[3] = false;
                    }
                    if (pieceValue == 3)
                    {
                        keyPiecePrefabs[pieceValue].GetComponent<CollisionDetector>().sidevalues[0] = false;
                        keyPiecePrefabs[pieceValue].GetComponent<CollisionDetector>().sidevalues[1] = false;
                        keyPiecePrefabs[pieceValue].GetComponent<CollisionDetector>().sidevalues[2] = true;
                        keyPiecePrefabs[pieceValue].GetComponent<CollisionDetector>().sidevalues[3] = false;
                    }
                    if (pieceValue == 4)
                    {
                        keyPiecePrefabs[pieceValue].GetComponent<CollisionDetector>().sidevalues[0] = false;
                        keyPiecePrefabs[pieceValue].GetComponent<CollisionDetector>().sidevalues[1] = true;
                        keyPiecePrefabs[pieceValue].GetComponent<CollisionDetector>().sidevalues[2] = false;
                        keyPiecePrefabs[pieceValue].GetComponent<CollisionDetector>().sidevalues[3] = true;
                    }
                    if (pieceValue == 5)
                    {
                        keyPiecePrefabs[pieceValue].GetComponent<CollisionDetector>().sidevalues[0] = true;
                        keyPiecePrefabs[pieceValue].GetComponent<CollisionDetector>().sidevalues[1] = true;
                        keyPiecePrefabs[pieceValue].GetComponent<CollisionDetector>().sidevalues[2] = false;
                        keyPiecePrefabs[pieceValue].GetComponent<CollisionDetector>().sidevalues[3] = true;
                    }
                }
                if (rotationValue == 1)
                {
                    if (pieceValue == 0)
                    {
                        keyPiecePrefabs[pieceValue].GetComponent<CollisionDetector>().sidevalues[0] = false;
                        keyPiecePrefabs[pieceValue].GetComponent<CollisionDetector>().sidevalues[1] = true;
                        keyPiecePrefabs[pieceValue].GetComponent<CollisionDetector>().sidevalues[2] = true;
                        keyPiecePrefabs[pieceValue].GetComponent<CollisionDetector>().sidevalues[3] = false;
                    }
                    if (pieceValue == 1)
                    {
                        keyPiecePrefabs[pieceValue].GetComponent<CollisionDetector>().sidevalues[0] = false;
                        keyPiecePrefabs[pieceValue].GetComponent<CollisionDetector>().sidevalues[1] = false;
                        keyPiecePrefabs[pieceValue].GetComponent<CollisionDetector>().sidevalues[2] = false;
                        keyPiecePrefabs[pieceValue].GetComponent<CollisionDetector>().sidevalues[3] = true;
                    }
                    if (pieceValue == 3)
                    {
                        keyPiecePrefabs[pieceValue].GetComponent<CollisionDetector>().sidevalues[0] = false;
                        keyPiecePrefabs[pieceValue].GetComponent<CollisionDetector>().sidevalues[1] = true;
                        keyPiecePrefabs[pieceValue].GetComponent<CollisionDetector>().sidevalues[2] = false;
                        keyPiecePrefabs[pieceValue].GetComponent<CollisionDetector>().sidevalues[3] = false;
                    }
                    if (pieceValue == 4)
                    {
                        keyPiecePrefabs[pieceValue].GetComponent<CollisionDetector>().sidevalues[0] = true;
                        keyPiecePrefabs[pieceValue].GetComponent<CollisionDetector>().sidevalues[1] = false;
                        keyPiecePrefabs[pieceValue].GetComponent<CollisionDetector>().sidevalues[2] = true;
                        keyPiecePrefabs[pieceValue].GetComponent<CollisionDetector>().sidevalues[3] = false;
                    }
                    if (pieceValue == 5)
                    {
                        keyPiecePrefabs[pieceValue].GetComponent<CollisionDetector>().sidevalues[0] = true;
                        keyPiecePrefabs[pieceValue].GetComponent<CollisionDetector>().sidevalues[1] = false;
                        keyPiecePrefabs[pieceValue].GetComponent<CollisionDetector>().sidevalues[2] = true;
                        keyPiecePrefabs[pieceValue].GetComponent<CollisionDetector>().sidevalues[3] = true;
                    }
                }
                if (rotationValue == 2)
                {
                    if (pieceValue == 0)
                    {
                        keyPiecePrefabs[pieceValue].GetComponent<CollisionDetector>().sidevalues[0] = true;
                        keyPiecePrefabs[pieceValue].GetComponent<CollisionDetector>().sidevalues[1] = true;
                        keyPiecePrefabs[pieceValue].GetComponent<CollisionDetector>().sidevalues[2] = false;
                        keyPiecePrefabs[pieceValue].GetComponent<CollisionDetector>().sidevalues[3] = false;
                    }
                    if (pieceValue == 1)
                    {
                        keyPiecePrefabs[pieceValue].GetComponent<CollisionDetector>().sidevalues[0] = false;
                        keyPiecePrefabs[pieceValue].GetComponent<CollisionDetector>().sidevalues[1] = false;
                        keyPiecePrefabs[pieceValue].GetComponent<CollisionDetector>().sidevalues[2] = true;
                        keyPiecePrefabs[pieceValue].GetComponent<CollisionDetector>().sidevalues[3] = false;
                    }
                    if (pieceValue == 3)
                    {
                        keyPiecePrefabs[pieceValue].GetComponent<CollisionDetector>().sidevalues[0] = true;
                        keyPiecePrefabs[pieceValue].GetComponent<CollisionDetector>().sidevalues[1] = false;
                        keyPiecePrefabs[pieceValue].GetComponent<CollisionDetector>().sidevalues[2] = false;
                        keyPiecePrefabs[pieceValue].GetComponent<CollisionDetector>().sidevalues[3] = false;
                    }
                    if (pieceValue == 4)
                    {
                        keyPiecePrefabs[pieceValue].GetComponent<CollisionDetector>().sidevalues[0] = false;
                        keyPiecePrefabs[pieceValue].GetComponent<CollisionDetector>().sidevalues[1] = true;
                        keyPiecePrefabs[pieceValue].GetComponent<CollisionDetector>().sidevalues[2] = false;
                        keyPiecePrefabs[pieceValue].GetComponent<CollisionDetector>().sidevalues[3] = true;
                    }
                    if (pieceValue == 5)
                    {
                        keyPiecePrefabs[pieceValue].GetComponent<CollisionDetector>().sidevalues[0] = false;
                        keyPiecePrefabs[pieceValue].GetComponent<CollisionDetector>().sidevalues[1] = true;
                        keyPiecePrefabs[pieceValue].GetComponent<CollisionDetector>().sidevalues[2] = true;
                        keyPiecePrefabs[pieceValue].GetComponent<CollisionDetector>().sidevalues[3] = true;
                    }
                }
                if (rotationValue == 3)
                {
                    if (pieceValue == 0)
                    {
                        keyPiecePrefabs[pieceValue].GetComponent<CollisionDetector>().sidevalues[0] = true;
                        keyPiecePrefabs[pieceValue].GetComponent<CollisionDetector>().sidevalues[1] = false;
                        keyPiecePrefabs[pieceValue].GetComponent<CollisionDetector>().sidevalues[2] = false;
                        keyPiecePrefabs[pieceValue].GetComponent<CollisionDetector>().sidevalues[3] = true;
                    }
                    if (pieceValue == 1)
                    {
                        keyPiecePrefabs[pieceValue].GetComponent<CollisionDetector>().sidevalues[0] = false;
                        keyPiecePrefabs[pieceValue].GetComponent<CollisionDetector>().sidevalues[1] = true;
                        keyPiecePrefabs[pieceValue].GetComponent<CollisionDetector>().sidevalues[2] = false;
                        keyPiecePrefabs[pieceValue].GetComponent<CollisionDetector>().sidevalues[3] = false;
                    }
                    if (pieceValue == 3)
                    {
                        keyPiecePrefabs[pieceValue].GetComponent<CollisionDetector>().sidevalues[0] = false;
                        keyPiecePrefabs[pieceValue].GetComponent<CollisionDetector>().sidevalues[1] = false;
                        keyPiecePrefabs[pieceValue].GetComponent<CollisionDetector>().sidevalues[2] = false;
                        keyPiecePrefabs[pieceValue].GetComponent<CollisionDetector>().sidevalues[3] = true;
                    }
                    if (pieceValue == 4)
                    {
                        keyPiecePrefabs[pieceValue].GetComponent<CollisionDetector>().sidevalues[0] = true;
                        keyPiecePrefabs[pieceValue].GetComponent<CollisionDetector>().sidevalues[1] = false;
                        keyPiecePrefabs[pieceValue].GetComponent<CollisionDetector>().sidevalues[2] = true;
                        keyPiecePrefabs[pieceValue].GetComponent<CollisionDetector>().sidevalues[3] = false;
                    }
                    if (pieceValue == 5)
                    {
                        keyPiecePrefabs[pieceValue].GetComponent<CollisionDetector>().sidevalues[0] = true;
                        keyPiecePrefabs[pieceValue].GetComponent<CollisionDetector>().sidevalues[1] = true;
                        keyPiecePrefabs[pieceValue].GetComponent<CollisionDetector>().sidevalues[2] = true;
                        keyPiecePrefabs[pieceValue].GetComponent<CollisionDetector>().sidevalues[3] = false;
                    }
                }
                // Flags and grid coordinates are written onto the prefab itself just before it is
                // cloned, so each clone is made after its own cell's values are set, and the
                // prefab keeps the last cell's values afterwards.
                keyPiecePrefabs[pieceValue].GetComponent<CollisionDetector>().columna = i;
                keyPiecePrefabs[pieceValue].GetComponent<CollisionDetector>().fila = j;
                // Clones at the cell centre at z = 0, turned 90 degrees per rotation step about z,
                // with no parent.
                Instantiate(keyPiecePrefabs[pieceValue], new Vector3(positionX[i],positionY[j],0),Quaternion.Euler(0,0,90*rotationValue));
                counter++;
                counter++;
            }
        }
        // MatchManager gets the board size, and AssignReference runs only after the loop has
        // created every clone.
        MatchManager.mmInstance._rowsToCheck = _rows;
        MatchManager.mmInstance._columnsToCheck = _columns;    
        MatchManager.mmInstance.AssignReference();
    }    
}

/*
 * Plays the editor scene of example/ through its text commands, then checks the screen text it
 * gives back, the selection it keeps and what reaches the level server. The server starts once,
 * from a static field, on a free loopback port, and all tests share its levels. xUnit builds the
 * class anew for each test, so each test gets its own EditorScene pointed at that server. Ask
 * reads a level straight from the server, and Board cuts the screen down to the rows drawn above
 * the node count.
 */
using System.Linq;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

// Each test plays the editor scene of example/ as a user does, with a level server started here
public class EditorTests
{
    private static readonly string server = StartServer();
    private readonly EditorScene scene = new EditorScene(server);

    private static string StartServer()
    {
        // Port 0 lets the system pick a free port; the probe stops again so that the level server
        // can listen on that port.
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        return LevelServer.Start(port);
    }

    // The screen after the last command
    private string Play(params string[] commands)
    {
        // With no commands the screen stays empty.
        string screen = string.Empty;
        foreach (string command in commands)
        {
            screen = scene.Run(command);
        }
        return screen;
    }

    // The board's rows on the screen after the last command
    private string[] Board(params string[] commands)
    {
        // Keeps the lines before the first one starting with Node:, or all lines when there is
        // none; within a row the tiles are split by |.
        return Play(commands).Split('\n').TakeWhile(line => !line.StartsWith("Node:")).ToArray();
    }

    private static string Ask(string levelname)
    {
        WWWForm form = new WWWForm();
        form.AddField("levelnamePost", levelname);
        // The server writes nothing for a level it lacks, so the text is then empty.
        return new WWW(server + "/itemsData.php", form).text;
    }

    [Fact]
    public void LayoutPutsTheButtonsAlongTheTopAndThePaletteAtTheBottom()
    {
        string screen = Play("layout");
        Assert.Contains("X 0 at 57,583 size 114x34", screen);
        Assert.Contains("X 6 at 743,583 size 114x34", screen);
        Assert.Contains("Hide at 743,549 size 114x34", screen);
        Assert.Contains("GridScaler at 57,549 size 114x34", screen);
        Assert.Contains("TopLine 3 at 175,125 size 50x50", screen);
        Assert.Contains("UpperLine 7 at 375,75 size 50x50", screen);
        Assert.Contains("BottonLine 1 at 75,25 size 50x50", screen);
    }

    [Fact]
    public void CreateDrawsAnEmptyBoardOfRowsByColumns()
    {
        string[] board = Board("columns 4", "rows 2", "create");
        // Counts the empty tiles in each row: two rows of four.
        Assert.Equal(new[] { 4, 4 }, board.Select(row => row.Split('|').Count(tile => tile.Contains("Vacio 0 turn 0"))));
        Assert.StartsWith("Vacio 0 turn 0 at 157,381 |", board[0]); // an empty scale field means 0.9
        Assert.StartsWith("Vacio 0 turn 0 at 208,364 |", Board("scale 0.8", "create")[0]);
    }

    [Fact]
    public void ClickSelectsTheTileUnderItAndNothingBesideTheBoard()
    {
        string[] board = Board("columns 2", "rows 2", "create", "click 600 100");
        Assert.StartsWith("Vacio 0 turn 0 at 238,138 | *Vacio 0 turn 0 at 562,138", board[1]);
        // The click at 600,100 fell on the tile of row 1, column 1, the one starred on the screen.
        Assert.Equal((1, 1), (scene.raycastManager.CurrentRowSelected, scene.raycastManager.CurrentColumnSelected));
        Assert.DoesNotContain("*", Play("click 790 100"));
    }

    [Fact]
    public void PieceGoesOnTheSelectedTile()
    {
        string[] board = Board("columns 2", "rows 2", "create", "click 200 100", "piece Tee 90");
        Assert.StartsWith("Vacio 0 turn 0 at 238,462 |", board[0]);
        Assert.StartsWith("Tee 90 turn 0 at 238,138 |", board[1]);
    }

    [Fact]
    public void SaveSendsTheBoardToTheLevelServer()
    {
        Play("columns 3", "rows 1", "create", "click 200 300", "piece Bateria 270", "click 400 300", "piece Linea 0",
            "click 600 300", "piece Foco 270", "level 5", "save");
        // Rows and columns come first, then a piece code and a quarter-turn count for each tile:
        // Bateria at 270 gives 1|3, Linea at 0 gives 4|0 and Foco at 270 gives 3|3.
        Assert.Equal("1|3|1|3|4|0|3|3", Ask("Level5"));
    }

    [Fact]
    public void LoadDrawsTheLevelOfTheServerInPlaceOfTheBoard()
    {
        // The level is put on the server directly, so the test does not depend on save.
        scene.readJson.InsertLevel("Level6", "1|2|4|0|4|0");
        string[] board = Board("columns 2", "rows 2", "create", "level 6", "load");
        Assert.Equal(new[] { "Linea 0 turn 0 at 238,300 | Linea 0 turn 0 at 562,300" }, board);
        Assert.Equal(2, Object.FindObjectsOfType(typeof(CollisionDetector)).Length);
        // Loading a level that the server lacks leaves the board as it was.
        Assert.Equal(board, Board("level 99", "load")); // a level the server hasn't
        scene.readJson.LoadLevelURL = server + "/missing.php";
        Assert.Equal(board, Board("level 6", "load")); // an error answer
    }

    [Fact]
    public void LocalDrawsTheLevelsOfItemsXml()
    {
        Assert.StartsWith("Bateria 0 turn 270 at 184,300 | Linea 0 turn 0 at 400,300 |", Board("local 1").Single());
        string[] board = Board("local 2");
        Assert.Equal(2, board.Length);
        Assert.StartsWith("Bateria 0 turn 270 at 238,462 | Codo 0 turn 0 at 562,462", board[0]);
        Assert.Equal(4, Object.FindObjectsOfType(typeof(CollisionDetector)).Length);
    }

    // A battery on the top left, wired round the right side to a bulb on the bottom left
    [Fact]
    public void CheckCountsTheMetSidesAndLightsTheBulbs()
    {
        // Three rows of three, read as rows, columns, then a piece code and a turn for each tile.
        scene.readJson.InsertLevel("Level8", "3|3|1|3|4|0|0|0|6|0|6|0|4|1|3|1|4|0|0|3");
        string screen = Play("level 8", "load", "check");
        Assert.Contains("Node: 12 / 12", screen);
        Assert.Contains("Foco encendido turn 90 at 184,84", screen);
        // four rows of five: in every part of the board a tile met by no side stays unpowered
        scene.readJson.InsertLevel("Level11", "4|5|1|3|4|0|6|0|6|0|1|2|4|0|1|1|4|0|1|1|4|1|6|0|6|0|6|0|6|0|6|0|1|3|4|0|6|0|6|0|6|0");
        Play("level 11", "load");
        // No tile of the loaded board may be powered while its count of met sides is zero.
        Assert.DoesNotContain(scene.matchManager.myScripts, tile => tile.EnergyState && tile.ConnectedNodes == 0);
    }

    [Theory]
    [InlineData("3|3|1|3|4|0|0|0|6|0|6|0|4|1|3|1|4|1|0|3", "Node: 8 / 12", "Foco 0 turn 90")] // the wire below turned
    [InlineData("1|3|1|3|4|0|3|3", "Node: 4 / 4", "Foco encendido turn 270")] // one row: no side below
    public void CheckOfOpenCircuitsAndOneRowBoards(string level, string nodes, string bulb)
    {
        scene.readJson.InsertLevel("Level10", level);
        string screen = Play("level 10", "load", "check");
        Assert.Contains(nodes, screen);
        Assert.Contains(bulb, screen);
    }

    [Fact]
    public void FilePanelShowsTheSavedLevelAndHides()
    {
        Play("columns 2", "rows 1", "create", "level 9", "save");
        Assert.Contains("file panel hidden", Play("hide"));
        // An empty board of one row and two columns, as saved above.
        Assert.Contains("file panel shown: 1|2|6|0|6|0", Play("show"));
    }

    [Fact]
    public void ItemReadsTheContentOfALevelOfItemsJson()
    {
        Assert.StartsWith("1|3|1|3|4|0|3|3\n", Play("item Level1 Levels"));
        // A level that the Levels file lacks gives nothing found.
        Assert.StartsWith("nothing found\n", Play("item Level9 Levels"));
    }
}

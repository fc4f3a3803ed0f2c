// What a player does and sees, for the tests: the example's own scenes and input, a few more eyes, and a solver for a table.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using NSGamePlay;
using NSPlayerProfile;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from a clean engine; what the stand-ins print to standard output is kept in Out.</summary>
public abstract class GameTest : IDisposable
{
    /// <summary>
    /// The original writer is kept so Dispose can put it back; redirecting Console is global, which
    /// is why the assembly turns off parallel tests.
    /// </summary>
    readonly TextWriter console = Console.Out;
    readonly StringWriter output = new StringWriter();

    protected GameTest() => Console.SetOut(output);
    protected string Out => output.ToString();
    public void Dispose() => Console.SetOut(console);
}

static class Play
{
    public static clsPlayerProfile Profile => GameObject.FindWithTag("playerProfile").GetComponent<clsPlayerProfile>();
    public static List<clsNodeColor> Nodes() => GameObject.FindGameObjectsWithTag("nodeColor").Select(go => go.GetComponent<clsNodeColor>()).ToList();
    public static GameObject Find(string name) => Host.SceneObjects().FirstOrDefault(go => go.name == name);
    public static bool Active(string name) => Find(name) != null;
    public static string Text(string name) => Find(name).GetComponent<Text>()?.text ?? Find(name).GetComponent<TMPro.TextMeshProUGUI>().text;
    public static T Component<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectOfType<T>();

    /// <summary>The table as "x,y:colour", sorted.</summary>
    public static List<string> Table() => Nodes().Select(n => $"{n.transform.position.x:F2},{n.transform.position.y:F2}:{n._nodeColor}").OrderBy(s => s).ToList();

    /// <summary>
    /// Same row or column, with a 0.01 tolerance because positions are floats.
    /// </summary>
    static bool Aligned(Vector2 a, Vector2 b) => Math.Abs(a.x - b.x) < 0.01f || Math.Abs(a.y - b.y) < 0.01f;

    /// <summary>Two nodes in one row or column that match, or (null, null).</summary>
    public static (clsNodeColor, clsNodeColor) Pair(Func<clsNodeColor, clsNodeColor, bool> match)
    {
        // Both orders of every pair are tried, so the first match found wins and FROM may be
        // either node.
        List<clsNodeColor> nodes = Nodes();
        foreach (clsNodeColor a in nodes)
            foreach (clsNodeColor b in nodes)
                if (a != b && match(a, b) && Aligned(a.transform.position, b.transform.position)) return (a, b);
        return (null, null);
    }

    public static (clsNodeColor, clsNodeColor) SameColour() => Pair((a, b) => a._nodeColor == b._nodeColor);

    public static void Drag(Vector2 from, Vector2 to)
    {
        Player.Touch(from.x, from.y);
        Player.Move(to.x, to.y);
        Player.Frames(20);
        Player.Release();
    }

    public static void Drag(clsNodeColor from, clsNodeColor to) => Drag(from.transform.position, to.transform.position);

    /// <summary>Drags FROM onto TO and runs frames until they have joined; gives the frames run.</summary>
    public static int Join(clsNodeColor from, clsNodeColor to)
    {
        // A join removes one node, so a drop in the count marks it; 40 caps the wait.
        int count = Nodes().Count, frames = 2;
        Player.Touch(from.transform.position.x, from.transform.position.y);
        Player.Move(to.transform.position.x, to.transform.position.y);
        for (; Nodes().Count == count && frames < 40; frames++) Player.Frames(1);
        return frames;
    }

    /// <summary>Joins the table down to one node, as a player who has found the way.</summary>
    public static void ClearTable()
    {
        // A null result means no order of joins clears this table.
        List<(Vector2, Vector2)> moves = Solve(Nodes().Select(n => ((Vector2)n.transform.position, (int)n._nodeColor)).ToList(), new HashSet<string>());
        Assert.NotNull(moves);
        foreach ((Vector2 from, Vector2 to) in moves) Drag(from, to);
        Player.Frames(10);
    }

    // Depth-first search: each join removes the dragged node and raises the other one colour.
    public static List<(Vector2, Vector2)> Solve(List<(Vector2 at, int colour)> table, HashSet<string> seen)
    {
        // One node left is solved, with no moves needed.
        if (table.Count == 1) return new List<(Vector2, Vector2)>();
        // The key is sorted so one table reached by different orders is one state. A state seen
        // before already failed, since success returns at once, so skipping it is sound.
        if (!seen.Add(string.Join(";", table.Select(n => $"{n.at.x},{n.at.y},{n.colour}").OrderBy(s => s)))) return null;
        var joins = from a in Enumerable.Range(0, table.Count) from b in Enumerable.Range(0, table.Count)
                    where a != b && table[a].colour == table[b].colour && Aligned(table[a].at, table[b].at)
                    orderby table[a].colour, Vector2.Distance(table[a].at, table[b].at) select (a, b);
        foreach ((int a, int b) in joins)
        {
            // A is removed and B's place takes colour + 1; two colour-2 nodes give one colour-3
            // node at B. Each step drops one node, so the recursion ends.
            List<(Vector2, int)> next = table.Where((_, i) => i != a && i != b).Append((table[b].at, table[b].colour + 1)).ToList();
            List<(Vector2, Vector2)> rest = Solve(next, seen);
            if (rest == null) continue;
            // Prepended so the list reads in play order.
            rest.Insert(0, (table[a].at, table[b].at));
            return rest;
        }
        return null;
    }

    /// <summary>Starts the clock with a touch, then lets it run out until the score panel opens.</summary>
    public static void LoseTimeTrial()
    {
        Player.Frames(2);
        Vector2 node = Nodes()[0].transform.position;
        Player.Touch(node.x, node.y);
        Player.Release();
        RunUntil(() => Active("panelScore"), 40);
    }

    /// <summary>Runs frames a second of game time at a time until the condition holds, giving the game's threads real time too.</summary>
    public static void RunUntil(Func<bool> condition, int seconds)
    {
        // 30 frames is one second of game time; the sleep gives background threads wall time. The
        // assert fails if the condition never holds.
        for (int i = 0; i < seconds && !condition(); i++)
        {
            Player.Frames(30);
            System.Threading.Thread.Sleep(5);
        }
        Assert.True(condition());
    }
}

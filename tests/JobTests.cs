using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// Each test loads the level anew and drives it frame by frame, as the example does; the engine's state is shared, so one class.
public class JobTests
{
    public JobTests()
    {
        PlayerPrefs.DeleteAll();
        Level.Load();
    }

    static PlayerController P => Level.player;

    static Dictionary<string, string> Run(params string[] lines)
    {
        string status = null;
        foreach (var line in lines) status = Level.Frame(line);
        return Regex.Matches(status, @"(\w+)=(.*?)(?= \w+=|$)").ToDictionary(m => m.Groups[1].Value, m => m.Groups[2].Value);
    }

    static Dictionary<string, string> Frames(string line, int count) => Run(Enumerable.Repeat(line, count).ToArray());

    [Fact]
    public void WalkingMovesAtSpeedFlipsAndPuffs()
    {
        var s = Frames("left", 3);
        Assert.Equal(-0.6f, P.transform.position.x, 3);
        Assert.Equal("True", s["flipX"]);
        Assert.Equal("IsMoving", s["anim"]);
        Assert.Equal("Puffs", s["played"]);
    }
}

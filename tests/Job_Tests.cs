using System;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine's state is static.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The jobs of shared/JOBS.md, each through the scene that play/ lays out and the stand-in's frames.
public class Job_Tests
{
    // Off the board, where no item lies.
    static readonly Vector3 Clear_Spot = new Vector3(0, 0, -40);

    /// <summary>
    /// xUnit makes a new Job_Tests for each test, so each test gets its own Scene.
    /// </summary>
    readonly Scene scene;

    public Job_Tests()
    {
        // As in a new process, the game's statics start at zero.
        Player_DATA.Coins = Player_DATA.Lives = Player_DATA.Diamonds = Player_DATA.requ_Coins = Player_DATA.requ_Diamonds = 0;
        scene = new Scene();
    }

    Transform Head => scene.Player.transform;
    bool Start_Shown => scene.Ui.Btn_Start.gameObject.activeSelf;
    string[] Texts => new[] { scene.Ui.Counter_txt.text, scene.Ui.Lives_txt.text, scene.Ui.Diamonds_txt.text };

    /// <summary>
    /// An array taken now, so items destroyed later do not shift it.
    /// </summary>
    static Transform[] Children(Transform holder) => Enumerable.Range(0, holder.childCount).Select(holder.GetChild).ToArray();

    static void Near(Vector3 expected, Vector3 actual, float within) =>
        Assert.True(Vector3.Distance(expected, actual) < within, $"({actual.x}, {actual.y}, {actual.z}) is not near ({expected.x}, {expected.y}, {expected.z})");

    // The point of the ground under a character of the picture.
    Vector3 Spot(int column, int row)
    {
        // The camera looks straight down, so the ray's start above the ground gives the point;
        // with the rig at the origin, Spot(40, 15) is (14, 0, -0.67).
        var origin = scene.Cam.ScreenPointToRay(Scene.Pixel(column, row)).origin;
        return new Vector3(origin.x, 0, origin.z);
    }

    void Start_Off_Board()
    {
        // Clear_Spot lies past the ground's z edge of -30 and outside the items' z range of -20 to
        // 19, so the head starts the level touching nothing.
        Head.position = Clear_Spot;
        Assert.True(scene.Click());
        scene.Frames(1);
    }

    // The head meets the item alone, off the board, for one frame.
    void Eat(Transform item)
    {
        // Both on one spot makes their colliders overlap; the next frame's Physics.Step sees a new
        // pair and sends OnTriggerEnter to both objects.
        Head.position = item.position = Clear_Spot;
        scene.Frames(1);
    }

    [Fact]
    public void Board_at_launch_shows_a_still_snake_and_the_Start_button()
    {
        scene.Frames(10);
        Assert.Equal(10, scene.Player.Holder_parts.childCount);
        Assert.Equal(Vector3.zero, Head.position);
        Assert.Equal(new[] { "0/0", "0", "0/0" }, Texts);
        Assert.True(Start_Shown);
    }

    [Fact]
    public void Start_spawns_the_items_resets_the_counters_and_moves_the_snake()
    {
        Head.position = Clear_Spot;
        Assert.True(scene.Click());
        var coins = Children(scene.Init._coins_holder);
        var diamonds = Children(scene.Init._diamonds_holder);
        Assert.InRange(coins.Length + diamonds.Length, 50, 249);
        Assert.All(coins, c => Assert.Equal("COIN", c.gameObject.name));
        Assert.All(diamonds, d => Assert.Equal("DIAMOND", d.gameObject.name));
        Assert.All(coins.Concat(diamonds), item =>
        {
            Assert.InRange(item.position.x, -20, 19);
            Assert.InRange(item.position.z, -20, 19);
            Assert.Equal(MathF.Round(item.position.x), item.position.x);
            Assert.Equal(MathF.Round(item.position.z), item.position.z);
        });
        // A new level is expected to show zero counts over the spawned totals and five lives.
        Assert.Equal(new[] { $"0/{coins.Length}", "5", $"0/{diamonds.Length}" }, Texts);
        Assert.False(Start_Shown);
        Assert.False(scene.Click());

        scene.Frames(1);
        Assert.Equal(10, scene.Player.Holder_parts.childCount);
        // Heading +Z from the start, the head is expected to move 0.15 in that single frame.
        Near(Clear_Spot + new Vector3(0, 0, 0.15f), Head.position, 1e-4f);
    }

    [Fact]
    public void Held_pointer_steers_toward_the_ground_under_it_and_shows_the_arrow()
    {
        scene.Click();
        scene.Hold(40, 15, 30);
        Vector3 head = Head.position, way = (Spot(40, 15) - head).normalized;
        Near(way, Head.forward, 0.2f);
        Assert.True(scene.Arrow.activeSelf);
        // The arrow is expected 5 units ahead of the head toward the pointer's ground point,
        // raised 1.
        Near(head + way * 5 + Vector3.up, scene.Arrow.transform.position, 0.3f);

        scene.Wait(1);
        Assert.False(scene.Arrow.activeSelf);
    }

    [Fact]
    public void Pointer_does_nothing_outside_a_level_and_steers_toward_the_origin_off_the_ground()
    {
        scene.Hold(40, 15, 10);
        // Before Start, the head, its rotation and the arrow are all expected to stay where the
        // scene put them.
        Assert.Equal(Vector3.zero, Head.position);
        Assert.Equal(Quaternion.identity, Head.rotation);
        Assert.Equal(new Vector3(0, 1, 5), scene.Arrow.transform.position);

        scene.Wait(1);
        scene.Click();
        Head.position = new Vector3(10, 0, 0);
        // With the rig near the origin, Pixel(0, 0) lies over x ≈ -39.3, past the ground's -30
        // edge, so the ray misses; from the head at (10, 0, 0) the arrow expected at (5, 1, 0) is
        // 5 units toward the origin, raised 1.
        scene.Hold(0, 0, 1);
        Near(new Vector3(5, 1, 0), scene.Arrow.transform.position, 1e-4f);
        scene.Frames(30);
        Near(-Head.position.normalized, Head.forward, 0.2f);
    }

    [Fact]
    public void Each_part_faces_the_one_ahead_and_stays_behind_it()
    {
        scene.Click();
        scene.Hold(40, 15, 40);
        var parts = Children(scene.Player.Holder_parts);
        var ahead = Head;
        // Coins eaten on the way add parts at the tail, still turning.
        foreach (var part in parts.Take(10))
        {
            // The spacing of 0.56 is checked to four decimals along the chain, starting from the
            // head.
            Assert.Equal(0.56f, Vector3.Distance(ahead.position, part.position), 4);
            Near((ahead.position - part.position).normalized, part.forward, 0.3f);
            ahead = part;
        }
        Assert.Equal(1, parts[0].localScale.x);
        // Only the first and tenth parts' scales are checked: 1 and 0.64.
        Assert.Equal(0.64f, parts[9].localScale.x, 4);
    }

    [Fact]
    public void Eating_a_coin_counts_it_grows_the_snake_and_removes_it()
    {
        Start_Off_Board();
        int coins = scene.Init._coins_holder.childCount;
        Eat(scene.Init._coins_holder.GetChild(0));
        Assert.Equal(1, Player_DATA.Coins);
        // One coin adds one part to the ten the snake starts with.
        Assert.Equal(11, scene.Player.Holder_parts.childCount);
        Assert.Equal(coins - 1, scene.Init._coins_holder.childCount);
        Assert.Equal($"1/{coins}", scene.Ui.Counter_txt.text);
        // Not the last coin: the level goes on.
        Assert.False(Start_Shown);
    }

    [Fact]
    public void Eating_a_diamond_counts_it_and_removes_it_without_growth()
    {
        Start_Off_Board();
        int diamonds = scene.Init._diamonds_holder.childCount;
        Eat(scene.Init._diamonds_holder.GetChild(0));
        Assert.Equal(1, Player_DATA.Diamonds);
        Assert.Equal(0, Player_DATA.Coins);
        Assert.Equal(10, scene.Player.Holder_parts.childCount);
        Assert.Equal(diamonds - 1, scene.Init._diamonds_holder.childCount);
        Assert.Equal($"1/{diamonds}", scene.Ui.Diamonds_txt.text);
    }

    [Fact]
    public void Eating_the_last_coin_ends_the_level_and_Start_begins_a_new_one()
    {
        void Eat_Coins_Until(int left)
        {
            while (scene.Init._coins_holder.childCount > left)
            {
                Assert.False(Start_Shown);
                Eat(scene.Init._coins_holder.GetChild(0));
            }
        }
        Start_Off_Board();
        Eat_Coins_Until(1);
        // A diamond eaten while one coin is left does not end the level.
        Eat(scene.Init._diamonds_holder.GetChild(0));
        Eat_Coins_Until(0);
        Assert.True(Start_Shown);
        // After the last coin the test expects a held pointer neither to move nor to turn the
        // head.
        Vector3 stop = Head.position;
        scene.Hold(40, 15, 10);
        Assert.Equal(stop, Head.position);
        Assert.Equal(Quaternion.identity, Head.rotation);

        scene.Wait(1);
        Assert.True(scene.Click());
        scene.Frames(1);
        Assert.Equal(10, scene.Player.Holder_parts.childCount);
        // The last two coins on one spot are eaten in one frame.
        Eat_Coins_Until(2);
        // Eat moves only the item it is given, so the other of the last two coins is put on
        // Clear_Spot first; both then meet the head in the same frame.
        scene.Init._coins_holder.GetChild(1).position = Clear_Spot;
        Eat(scene.Init._coins_holder.GetChild(0));
        Assert.True(Start_Shown);
    }

    [Fact]
    public void Camera_closes_on_the_player_faster_the_farther_it_is()
    {
        scene.Rig.transform.position = new Vector3(10, 0, 0);
        scene.Frames(1);
        // One frame closes 1 of 10 units but only 0.001 of 1 unit, so the step shrinks faster than
        // the distance.
        Assert.Equal(9, Vector3.Distance(Head.position, scene.Rig.transform.position), 3);
        scene.Rig.transform.position = new Vector3(1, 0, 0);
        scene.Frames(1);
        Assert.Equal(0.999f, Vector3.Distance(Head.position, scene.Rig.transform.position), 4);
    }

    [Fact]
    public void Items_turn_around_the_vertical_at_30_degrees_a_second()
    {
        Start_Off_Board();
        var item = scene.Init._coins_holder.GetChild(0);
        float yaw = item.eulerAngles.y;
        scene.Frames(60);
        // 60 frames of 1/60 s are one second, so the yaw is expected 30 degrees further, wrapped
        // at 360, to one decimal.
        Assert.Equal((yaw + 30) % 360, item.eulerAngles.y, 1);
        Assert.Equal(0, item.eulerAngles.x);
    }

    [Fact]
    public void Second_snake_wanders_on_its_own_from_launch()
    {
        var oter = scene.Oter.transform;
        Vector3 from = oter.position;
        float yaw = oter.eulerAngles.y;
        scene.Frames(1);
        // One frame is expected to move the second snake 0.1 units, with no click or pointer.
        Assert.Equal(0.1f, Vector3.Distance(from, oter.position), 4);
        Assert.Equal(10, scene.Oter.Holder_parts.childCount);
        scene.Frames(60);
        Assert.NotEqual(yaw, oter.eulerAngles.y);
    }
}

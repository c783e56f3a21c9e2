/*
 * Loads whole scenes through Host.Load and drives them with Host.Do input lines, then checks the
 * scene objects, the screen, the saved settings file and the unit order queues. The constructor
 * gives each test the same start: XDG_CONFIG_HOME points at a new temporary directory, every key
 * is freed, the mouse is centred and the screen is 1920x1080 full screen. Dispose deletes that
 * directory again. Play runs its lines strictly in order, so a test's list of lines is also its
 * sequence of input and waiting. The static helpers find scene objects by name and read private
 * fields by reflection.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using Xunit;

// The engine is one per process, as in Unity.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each job through the host's scenes, driven by the host's input lines.
/// </summary>
public class Jobs : IDisposable
{
    /// <summary>
    /// xUnit builds a new instance for each test, so each test gets its own directory and never
    /// reads settings saved by another.
    /// </summary>
    readonly string config = Directory.CreateTempSubdirectory().FullName;

    public Jobs()
    {
        // The settings test expects its JSON file under this directory, in the "Age of Energy War
        // of Factions" folder.
        Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", config);
        // Frees every KeyCode, so no key held in an earlier test, such as LeftShift, is still down
        // when this one starts.
        foreach (KeyCode key in Enum.GetValues<KeyCode>())
            Input.Free(key);
        // This is the centre of the 1920x1080 screen set on the next line, and the screen
        // coordinates in the tests assume both.
        Input.mousePosition = new Vector3(960, 540);
        // Start_applies_the_saved_resolution expects this size back after it changes the screen,
        // with nothing saved yet in the fresh config directory.
        Screen.SetResolution(1920, 1080, true);
    }

    /// <summary>
    /// The recursive delete also removes any settings file the test wrote.
    /// </summary>
    public void Dispose() => Directory.Delete(config, true);

    internal static void Play(params string[] lines)
    {
        foreach (string line in lines)
            Host.Do(line);
    }

    /// <summary>
    /// Walks from the runtime type up through its base types and checks only the fields declared at
    /// each level, so a private field of a base class is found too. The loop stops only on a match.
    /// If no type in the chain declares the name, t becomes null after object and t.GetField throws
    /// NullReferenceException. The cast to T unboxes value fields, so T must match the field's type
    /// exactly, for example int for "trye".
    /// </summary>
    internal static T Field<T>(object o, string name)
    {
        for (Type t = o.GetType(); ; t = t.BaseType)
            if (t.GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly) is FieldInfo f)
                return (T)f.GetValue(o);
    }

    /// <summary>
    /// Looked up again on each use, because each test loads its scene anew.
    /// </summary>
    static Unit_Controll Player => GameObject.Find("player").GetComponent<Unit_Controll>();
    /// <summary>
    /// Gives the names in the order of the "uni" list, and the selection tests compare that order
    /// as well as the members.
    /// </summary>
    static string[] Selected => Field<List<GameObject>>(Player, "uni").Select(u => u.name).ToArray();
    static Vector3 At(string name) => GameObject.Find(name).transform.position;
    static List<request> Orders(string unit) => Field<List<request>>(GameObject.Find(unit).GetComponent<iqbilder>(), "requests");
    /// <summary>
    /// The grid test compares these texture names, such as "bild", "none" and "0", to see which
    /// menu level the slots show.
    /// </summary>
    static string Image(string slot) => GameObject.Find(slot).GetComponent<RawImage>().texture.name;

    // Builders stand at x 0, 2 and 4 on the ground: screen x 960, 1000 and 1040, y 540; 20 pixels a unit.
    static void Select(int from, int to) => Play($"mouse {from} 530", "press 0", $"mouse {to} 550", "release 0");

    [Fact]
    public void Start_applies_the_saved_resolution_and_its_menu_loads_each_scene()
    {
        // Shrinks the screen first, so the assertion after the load shows that Start set the size
        // and that it is not left over from the constructor.
        Screen.SetResolution(1, 1, false);
        Host.Load("start");
        Assert.Equal((1920, 1080, true), (Screen.width, Screen.height, Screen.fullScreen));
        // Each click leaves the start scene, so start is loaded again before the next one, and
        // each click is checked by an object that only its target scene has.
        Play("click menu satings");
        Assert.NotNull(GameObject.Find("satings"));
        Host.Load("start");
        Play("click menu Game");
        Assert.NotNull(GameObject.Find("player"));
        Host.Load("start");
        Play("click menu QuitGame");
        Assert.True(Application.quitting);
    }

    [Fact]
    public void Settings_show_the_saved_values_are_saved_and_read_back_by_the_next_start()
    {
        Host.Load("satings");
        // With an empty config directory, these fields show width 1920 and zoom speed 1.
        Assert.Equal("1920", GameObject.Find("horizontal").GetComponent<InputField>().text);
        Assert.Equal("1", GameObject.Find("speed_zoom label").GetComponent<Text>().text);
        string file = Path.Combine(config, "Age of Energy War of Factions", "satings.json");
        // A single Save both writes the file and applies the new resolution, which the next lines
        // check together.
        Play("set horizontal 800", "set vertical 600", "set speed_move 2", "set full_screen false", "click satings Save_satings");
        Assert.Equal("2", GameObject.Find("speed_move label").GetComponent<Text>().text);
        Assert.Equal((800, 600, false), (Screen.width, Screen.height, Screen.fullScreen));
        Assert.Contains("\"speed_move\":2", File.ReadAllText(file));
        // A width that is not a number is not saved.
        Play("set horizontal abc", "click satings Save_satings");
        // After "abc", both the screen and the file still hold 800 from the first save.
        Assert.Equal((800, 600, false), (Screen.width, Screen.height, Screen.fullScreen));
        Assert.Contains("\"horizontal\":\"800\"", File.ReadAllText(file));
        // Changes the screen before Exit, so the 800x600 windowed size that comes back can only
        // have been read from the saved file by the scene that loads next.
        Screen.SetResolution(1, 1, true);
        Play("click satings Exit");
        Assert.NotNull(GameObject.Find("launch"));
        Assert.Equal((800, 600, false), (Screen.width, Screen.height, Screen.fullScreen));
    }

    [Fact]
    public void A_tab_button_shows_only_its_tab_and_moves_the_indicator()
    {
        Host.Load("satings");
        Play("click tabs Set_button control");
        // FindObjectsOfType returns only active objects, so these name counts show what is still
        // visible after the click: one object named video and two named control.
        string[] shown = UnityEngine.Object.FindObjectsOfType<GameObject>().Select(o => o.name).ToArray();
        Assert.Equal(1, shown.Count(n => n == "video"));
        Assert.Equal(2, shown.Count(n => n == "control"));
        Assert.Equal(200, GameObject.Find("indicator").GetComponent<RectTransform>().anchoredPosition.y);
    }

    [Fact]
    public void The_camera_pans_from_an_edge_strip_and_zooms_between_13_and_27()
    {
        Host.Load("Game");
        // Holds the mouse in the left edge strip for "wait 9". The camera moves from x 0 to x -10,
        // and the mouse goes back to the centre before the camera is read.
        Play("mouse 5 540", "wait 9", "mouse 960 540");
        Assert.Equal(-10, At("camera").x, 3);
        Assert.Equal(0, At("camera").z, 3);
        Camera camera = GameObject.Find("camera").GetComponent<Camera>();
        // Twenty steps in each direction reach both limits, so the size is shown to stop at 13 and
        // at 27 instead of going past them.
        for (int i = 0; i < 20; i++)
            Play("scroll 1");
        Assert.Equal(13, camera.orthographicSize);
        for (int i = 0; i < 20; i++)
            Play("scroll -1");
        Assert.Equal(27, camera.orthographicSize);
    }

    [Fact]
    public void A_drag_selects_the_units_in_its_box_and_adds_to_them_with_shift()
    {
        Host.Load("Game");
        // The drag runs from right to left, from 1010 to 950. Its box still covers the builders at
        // 960 and 1000.
        Select(1010, 950);
        Assert.Equal(new[] { "builder1", "builder2" }, Selected);
        Play("hold LeftShift");
        Select(1030, 1050);
        Play("free LeftShift");
        Assert.Equal(new[] { "builder1", "builder2", "builder3" }, Selected);
        // The same drag without LeftShift replaces the selection instead of adding to it.
        Select(1030, 1050);
        Assert.Equal(new[] { "builder3" }, Selected);
    }

    [Fact]
    public void A_right_click_sends_the_units_to_an_even_row_and_queues_orders_with_shift()
    {
        Host.Load("Game");
        Select(940, 1060);
        // The click is 200 pixels below the centre, which at 20 pixels a unit is the z of 10
        // checked below.
        Play("mouse 960 740", "press 1", "release 1", "wait 200");
        // Three units make one partial row, centred by its own size.
        Assert.Equal(new[] { -4.5f, -2.5f, -0.5f }, new[] { "builder1", "builder2", "builder3" }.Select(u => MathF.Round(At(u).x, 2)));
        Assert.Equal(10, At("builder1").z, 3);
        Assert.Empty(Orders("builder1"));
        // With LeftShift held, two targets are queued: 340 is z -10, and 1160 540 is x 10, z 0.
        Play("hold LeftShift", "mouse 960 340", "press 1", "release 1", "mouse 1160 540", "press 1", "release 1", "free LeftShift");
        Assert.Equal(2, Orders("builder1").Count);
        Play("wait 500");
        // The last queued target is x 10. builder3 keeps its row offset of -0.5 from the row's
        // centre, so it ends at 9.5.
        Assert.Equal(9.5, At("builder3").x, 3);
        Assert.Equal(0, At("builder3").z, 3);
        Assert.Empty(Orders("builder1"));
    }

    [Fact]
    public void An_attack_order_sends_the_units_after_the_clicked_object_but_not_after_the_ground()
    {
        Host.Load("Game");
        Select(950, 1010);
        // Q followed by a left click on builder3 at 1040 sends builder1 and builder2 after it.
        // After "wait 100" each stands 2 units from it.
        Play("hold Q", "free Q", "mouse 1040 540", "press 0", "release 0", "wait 100");
        foreach (string unit in new[] { "builder1", "builder2" })
            Assert.Equal(2, (At("builder3") - At(unit)).magnitude, 2);
        // A second Q order clicked on empty ground at 500 300 adds nothing. The single queued
        // order still targets builder3.
        Play("hold Q", "free Q", "mouse 500 300", "press 0", "release 0", "wait 10");
        Assert.Equal(GameObject.Find("builder3"), Orders("builder1").Single().get_Object());
    }

    [Fact]
    public void The_command_grid_walks_into_a_submenu_and_hands_the_leaf_path_to_the_unit()
    {
        Host.Load("Game");
        // This drag covers only x 0, so builder1 alone is selected.
        Select(950, 970);
        Assert.Equal(("bild", "none"), (Image("slot00"), Image("slot01")));
        // The first press opens the submenu, so slot00 changes from "bild" to "0". The second
        // press on that leaf places a house(Clone), and the grid returns to "bild".
        Play("click grid SetSlot00", "wait 1");
        Assert.Equal(("0", "none"), (Image("slot00"), Image("slot01")));
        Play("click grid SetSlot00", "wait 1");
        Assert.NotNull(GameObject.Find("house(Clone)"));
        Assert.Equal("bild", Image("slot00"));
    }

    [Fact]
    public void A_builder_places_sites_walks_to_each_in_turn_and_builds_it()
    {
        Host.Load("Game");
        Select(950, 970);
        // The mouse at 970 741 is world x 0.5, z 10.05, but the site stands at (0, 1, 10). The
        // positions are compared as text, so the check holds to the precision ToString prints.
        Play("click grid SetSlot00", "click grid SetSlot00", "mouse 970 741", "wait 1");
        GameObject first = GameObject.Find("house(Clone)");
        Assert.Equal(new Vector3(0, 1, 10).ToString(), first.transform.position.ToString());
        // The left click commits the site. After "wait 250" the finished house is owned, its
        // obstacle is on, wait_tobild is gone and its colour is fully opaque.
        Play("press 0", "release 0", "wait 250");
        Assert.Contains(first, Player.OwnedUnits);
        Assert.True(first.GetComponent<NavMeshObstacle>().enabled);
        Assert.Null(first.GetComponent<wait_tobild>());
        Assert.Equal(1, first.GetComponent<MeshRenderer>().material.color.a);

        // Two more sites with shift; the right click drops the preview, and with shift its move waits its turn.
        Play("click grid SetSlot00", "click grid SetSlot00", "hold LeftShift", "mouse 1160 540", "press 0", "release 0",
            "mouse 1160 340", "press 0", "release 0", "press 1", "release 1", "free LeftShift");
        // The queue holds the two sites in click order, followed by the move from the right click.
        Assert.Equal(new[] { 3, 3, 1 }, Orders("builder1").Select(o => o.get_type_request()));
        Play("wait 600");
        // After "wait 600" all three houses belong to the player and the queue is empty.
        Assert.Equal(3, Player.OwnedUnits.Count(u => u.name.StartsWith("house")));
        Assert.Empty(Orders("builder1"));

        // A new order without shift takes the sites still queued away.
        Play("click grid SetSlot00", "click grid SetSlot00", "hold LeftShift", "mouse 760 540", "press 0", "release 0", "free LeftShift",
            "press 1", "release 1");
        // Only the move remains, and the fourth site is gone from the scene, so three houses are
        // left.
        Assert.Equal(new[] { 1 }, Orders("builder1").Select(o => o.get_type_request()));
        Assert.Equal(3, UnityEngine.Object.FindObjectsOfType<GameObject>().Count(o => o.name.StartsWith("house")));
    }

    [Fact]
    public void The_minimap_shows_the_view_outline_and_unit_markers_and_follows_both()
    {
        Host.Load("Game");
        Texture2D map = GameObject.Find("minimap").GetComponent<RawImage>().texture;
        // World x -48 at the view's left edge is pixel 93 across; builder1 at the centre is pixel 103.
        Assert.Equal((1f, 1f), (map.GetPixel(93, 103).r, map.GetPixel(93, 103).a));
        // builder1's marker has a red value of 0.2 and full blue.
        Assert.Equal((0.2f, 1f), (map.GetPixel(103, 103).r, map.GetPixel(103, 103).b));
        Play("mouse 5 540", "wait 9", "mouse 960 540");
        // After panning 10 units left, the outline moves from column 93 to column 91, so 10 world
        // units make 2 pixels.
        Assert.Equal(0, map.GetPixel(93, 103).a);
        Assert.Equal(1, map.GetPixel(91, 103).a);
        // At x 100 the marker moves 20 pixels, from column 103 to 123, which again gives 5 world
        // units a pixel.
        GameObject.Find("builder1").transform.position = new Vector3(100, 0, 0);
        Play("wait 1");
        Assert.Equal(0.2f, map.GetPixel(123, 103).r);
    }

    [Fact]
    public void The_resource_panel_shows_a_line_per_resource_and_follows_the_amounts()
    {
        Host.Load("Game");
        // Reads every active Text in the scene, in the order FindObjectsOfType returns them.
        string[] Lines() => UnityEngine.Object.FindObjectsOfType<Text>().Select(t => t.text).ToArray();
        Assert.Equal(new[] { "material1: 0", "material2: 0", "material3: 0" }, Lines());
        // After adding 5 of material2 and waiting one step, only the second line changes.
        GameObject.Find("resources").GetComponent<resources>().add_Materials(new Dictionary<string, int> { { "material2", 5 } });
        Play("wait 1");
        Assert.Equal(new[] { "material1: 0", "material2: 5", "material3: 0" }, Lines());
    }

    [Fact]
    public void Escape_opens_the_pause_menu_resume_closes_it_and_exit_returns_to_start()
    {
        Host.Load("Game");
        Assert.Null(GameObject.Find("pause panel"));
        Play("hold Escape");
        Assert.NotNull(GameObject.Find("pause panel"));
        // Escape is freed before the resume click, so the key is no longer down when the panel
        // closes.
        Play("free Escape", "click menu resume");
        Assert.Null(GameObject.Find("pause panel"));
        Play("click menu ExitGame");
        Assert.NotNull(GameObject.Find("launch"));
    }

    [Fact]
    public void The_construction_area_counts_the_units_that_enter_and_leave_it()
    {
        Host.Load("Game");
        construction_area area = GameObject.Find("construction area").GetComponent<construction_area>();
        Select(1030, 1050);
        // Screen x 1240 is world x 14. The area counts builder3 while it stands there and drops
        // back to 0 when builder3 walks back to x 0.
        Play("mouse 1240 540", "press 1", "release 1", "wait 150");
        Assert.Equal(1, Field<int>(area, "trye"));
        Play("mouse 960 540", "press 1", "release 1", "wait 150");
        Assert.Equal(0, Field<int>(area, "trye"));
        // Lowered onto the ground, which has no pathunit, it counts nothing and throws nothing.
        StringWriter log = new StringWriter();
        TextWriter output = Console.Out;
        Console.SetOut(log);
        area.transform.position = new Vector3(12, 0.5f, 0);
        Play("wait 2");
        area.transform.position = new Vector3(12, 1, 0);
        Play("wait 2");
        // Console.Out is restored before the assertions, so a failing assertion does not leave the
        // output redirected.
        Console.SetOut(output);
        Assert.DoesNotContain("Exception", log.ToString());
        Assert.Equal(0, Field<int>(area, "trye"));
    }

    [Fact]
    public void A_unit_killed_by_damage_leaves_the_players_lists_and_the_scene_and_its_followers_go_on()
    {
        Host.Load("Game");
        Select(940, 1060);
        // All three builders follow builder3, builder3 included. With LeftShift held, a move to z
        // 10 is queued behind that order.
        Play("hold Q", "free Q", "mouse 1040 540", "press 0", "release 0", "hold LeftShift", "mouse 960 740", "press 1", "release 1", "free LeftShift");
        GameObject unit = GameObject.Find("builder3");
        // Damage is not public, so it is invoked through reflection with 10.
        typeof(Health).GetMethod("Damage", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(unit.GetComponent<Health>(), new object[] { 10 });
        Play("wait 1");
        Assert.Null(GameObject.Find("builder3"));
        Assert.DoesNotContain(unit, Player.OwnedUnits);
        Assert.Equal(new[] { "builder1", "builder2" }, Selected);
        // The follow order on the dead unit ends and the queued move goes on.
        Play("wait 200");
        Assert.Empty(Orders("builder1"));
        Assert.Equal(10, At("builder1").z, 3);
    }
}

/*
 * Tests three components on bare GameObjects without loading a scene: the image grid's slot flags,
 * the resources stock and the progress bar's fill. The private ProgressBar fields are set through
 * reflection, and PlayerLoop.Frame runs one frame so the bar's update takes effect.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// Rules the jobs rest on, through the project's own components.
/// </summary>
public class Rules
{
    [Fact]
    public void The_grid_takes_column_first_and_its_first_press_clears_the_others()
    {
        ImageGridTracker grid = new GameObject("grid").AddComponent<ImageGridTracker>();
        grid.SetSlot12();
        // ConsumeSlot's two arguments run in the opposite order to the digits in SetSlot12, and a
        // consumed slot reads false on the next call.
        Assert.False(grid.ConsumeSlot(1, 2));
        Assert.True(grid.ConsumeSlot(2, 1));
        Assert.False(grid.ConsumeSlot(2, 1));
        grid.SetSlot21();
        grid.SetSlot13();
        // After two presses, ConsumeFirstSlot returns one pair, and chec_BTU then finds nothing
        // left.
        Assert.Equal(new[] { 1, 3 }, grid.ConsumeFirstSlot());
        Assert.False(grid.chec_BTU());
        grid.SetSlot03();
        Assert.True(grid.BTU_All()[0, 3]);
        Assert.False(grid.chec_BTU());
    }

    [Fact]
    public void Materials_add_to_known_resources_and_make_new_ones()
    {
        resources stock = new GameObject("resources").AddComponent<resources>();
        // "gold" is a new key and is created. material1 adds up to 2 + 3 = 5, and the count of 4
        // is the three material entries plus gold.
        stock.add_Materials(new Dictionary<string, int> { { "material1", 2 }, { "gold", 7 } });
        stock.add_Materials(new Dictionary<string, int> { { "material1", 3 } });
        Assert.Equal(5, stock.get_Material_name("material1"));
        Assert.Equal(7, stock.get_Material_name("gold"));
        Assert.Equal(4, stock.get_Material().Count);
    }

    [Fact]
    public void The_progress_bar_fill_follows_its_value()
    {
        GameObject bar = new GameObject("bar");
        RectTransform raz = bar.AddComponent<RectTransform>();
        raz.sizeDelta = new Vector2(100, 20);
        RectTransform pole = new GameObject("fill").AddComponent<RectTransform>();
        ProgressBar progress = bar.AddComponent<ProgressBar>();
        typeof(ProgressBar).GetField("raz", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(progress, raz);
        typeof(ProgressBar).GetField("pole", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(progress, pole);
        // In these two cases anchorMax x is twice the value, 0.5 giving 1 and 0.25 giving 0.5,
        // while y stays 10.
        progress.valu = 0.5f;
        PlayerLoop.Frame();
        Assert.Equal(new Vector2(1, 10).ToString(), pole.anchorMax.ToString());
        progress.valu = 0.25f;
        PlayerLoop.Frame();
        Assert.Equal(new Vector2(0.5f, 10).ToString(), pole.anchorMax.ToString());
    }
}

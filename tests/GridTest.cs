/*
 * Checks that the grid overlay passes its cut rectangles to the grid image's material, and that a
 * game mode change swaps which rectangles are sent. The rectangles are read from GridUI's private
 * m_rect list and compared with the material's _countAreaVal and _CutAreas values.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GridTest
{
    [Fact]
    public void GridHandsTheShaderTheCutRectsOfTheMode()
    {
        GUIManager gui = Scene.Load();
        gui.ShowGrid();
        Host.Step();
        Transform grid = gui.transform.Find("normal_grid");
        // The list is fetched once and kept, so the same reference is still valid after the mode
        // switch below.
        List<Rect> rects = Host.GetField<List<Rect>>(grid.GetComponent<GridUI>(), "m_rect");
        Material material = grid.Find("grid").GetComponent<Image>().material;
        // _CutAreas holds four floats per rect (xMin, xMax, yMin, yMax), and _countAreaVal counts
        // floats. So 12 means three rects here, starting with rects[0].
        Assert.Equal(12, material.GetInt("_countAreaVal"));
        Assert.Equal(new[] { rects[0].xMin, rects[0].xMax, rects[0].yMin, rects[0].yMax }, material.GetFloatArray("_CutAreas")[..4]);

        GameMode.SetGameMode(GameMode.MODE.DESTROY);
        Host.Step();
        // In DESTROY mode, 48 floats are twelve rects, rects[1] to rects[12]. rects[k] starts at
        // index (k-1)*4, so rects[12].yMax lands at index 11*4+3 = 47.
        Assert.Equal(48, material.GetInt("_countAreaVal"));
        Assert.Equal(rects[1].xMin, material.GetFloatArray("_CutAreas")[0]);
        Assert.Equal(rects[12].yMax, material.GetFloatArray("_CutAreas")[47]);
    }
}

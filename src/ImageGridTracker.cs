/*
 * Keeps a 3×4 grid of pressed flags behind three rows of RawImage slots. Each SetSlot method marks
 * one cell, named by row and then column. Callers poll chec_BTU and then take a press with
 * ConsumeFirstSlot, ConsumeSlot or BTU_All, which clear flags as they read them. The texture
 * setters change only what the slots show and leave the flags alone.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ImageGridTracker : MonoBehaviour
{
    public RawImage[] row0Images;
    public RawImage[] row1Images;
    public RawImage[] row2Images;
    bool[,] pressed = new bool[3, 4];
    bool[,] l = new bool[3, 4];
    /// <summary>
    /// SetAllTextures writes this many slots per row, so each row array needs at least 4 images.
    /// </summary>
    int size_img_RawImage = 4;
    void del() {
        for (int i = 0; i < 3; i++)
        {
            for (int j = 0; j < 4; j++)
            {
                pressed[i, j] = false;
            }
        }
    }
    /// <summary>
    /// Expects at least three rows in a. A null entry keeps that slot's current texture, and a row
    /// longer than its image array throws.
    /// </summary>
    public void SetTextureGrid(List<List<Texture2D>> a)
    {
        for (int i = 0; i < a[0].Count; i++)
        {
            if(a[0][i]!=null)row0Images[i].texture = a[0][i];
        }
        for (int i = 0; i < a[1].Count; i++)
        {
            if (a[1][i] != null) row1Images[i].texture = a[1][i];
        }
        for (int i = 0; i < a[2].Count; i++)
        {
            if (a[2][i] != null) row2Images[i].texture = a[2][i];
        }
    }
    public void SetAllTextures(Texture2D a)
    {
        for (int i = 0; i < size_img_RawImage; i++)
        {
            row0Images[i].texture = a;
            row2Images[i].texture = a;
            row1Images[i].texture = a;
        }
    }
    /// <summary>
    /// Indexes by [row y, column x], returns the flag and clears only that cell.
    /// </summary>
    public bool ConsumeSlot(int x,int y) {
        bool o = pressed[y,x];
        pressed[y, x] = false;
        return o;
    }
    /// <summary>
    /// Returns a copy, so clearing the grid afterwards does not change the result.
    /// </summary>
    public bool[,] BTU_All() {
        bool[,] a = (bool[,])pressed.Clone();
        del();
        return a;
    }
    /// <summary>
    /// Scans row by row and returns {row, column} of the first pressed cell, but clears every cell.
    /// With nothing pressed it returns {0, 0}, the same as cell 0,0, so check chec_BTU first.
    /// </summary>
    public int[] ConsumeFirstSlot()
    {
        for (int i= 0; i < 3; i++)
        {
            for (int j= 0; j < 4; j++) {
                if (pressed[i, j])
                {
                    del();
                    return new int[2] { i, j };
                }
            }
        }
        return new int[2] { 0, 0 };
    }
    public bool chec_BTU()
    {
        for (int i = 0; i < 3; i++)
        {
            for (int j = 0; j < 4; j++)
            {
                if (pressed[i, j])
                {
                    return true ;
                }
            }
        }
        return false;
    }
    public void SetSlot00()
    {
        pressed[0,0] = true;
    }
    public void SetSlot01()
    {
        pressed[0,1] = true;
    }
    public void SetSlot02()
    {
        pressed[0,2] = true;
    }
    public void SetSlot03()
    {
        pressed[0,3] = true;
    }
    public void SetSlot10()
    {
        pressed[1,0] = true;
    }
    public void SetSlot11()
    {
        pressed[1,1] = true;
    }
    public void SetSlot12()
    {
        pressed[1, 2] = true;
    }
    public void SetSlot13()
    {
        pressed[1, 3] = true;
    }
    public void SetSlot20()
    {
        pressed[2, 0] = true;
    }
    public void SetSlot21()
    {
        pressed[2, 1] = true;
    }
    public void SetSlot22()
    {
        pressed[2, 2] = true;
    }
    public void SetSlot23()
    {
        pressed[2, 3] = true;
    }
}

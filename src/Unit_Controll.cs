/*
 * Player input controller for selecting units and giving them orders. Update runs in a fixed
 * order: read shift, handle the selection box or building placement, redraw the minimap, refresh
 * the command button grid, then issue move or attack orders. Selected units live in uni and every
 * owned unit in OwnedUnits. sostoe counts open menus and blocks selection and orders while above
 * zero, and atac is the armed attack mode. bilder is a building ghost handed in by biders that
 * switches unit_select into placement mode.
 */
using System.Collections.Generic;
using UnityEngine;

public class Unit_Controll : MonoBehaviour
{
    public List<GameObject> OwnedUnits;

    /// <summary>
    /// Current selection; the first entry's imagpass tree drives the command grid.
    /// </summary>
    [SerializeField]
    private List<GameObject> uni;
    /// <summary>
    /// Objects that attack mode ignores as targets.
    /// </summary>
    [SerializeField]
    private List<GameObject> zapr;
    [SerializeField]
    private Camera Camera;
    [SerializeField]
    private GameObject zajhffgs;
    private Vector2 CanvasV;

    private bool shift;
    private bool atac;
    [SerializeField]
    MiniMap_controler Map;
    Vector2 wh,
            xy,
            wy,
            xh;
    Ray R;
    float a;
    /// <summary>
    /// Forgets the unit in both lists, then lets destroi refund and destroy the object.
    /// </summary>
    public void RemoveUnit(GameObject dell)
    {
        uni.Remove(dell);
        OwnedUnits.Remove(dell);
        destroi destroi = dell.GetComponent<destroi>();
        if (destroi != null) {
            destroi.destroiALL();
        }
        
    }
    [SerializeField]
    private RectTransform Canvas;
    [SerializeField]
    Texture2D nonese;
    [SerializeField]
    private ImageGridTracker nawk;
    /// <summary>
    /// Selection size seen last frame. A value of 0 signals that the command menu must restart at
    /// the root.
    /// </summary>
    int _GCount;
    private void Start()
    {
        CanvasV = Canvas.sizeDelta;
    }
    imagpass _imagsaps;
    Vector2 Star, Con, Star1, Con1;
    [SerializeField]
    RectTransform RT;
    [SerializeField]
    int command=1;
    private Vector2 Vector2xz(Vector3 a)
    {
        return new Vector2(a.x, a.z);
    }
    System.Text.StringBuilder put = new System.Text.StringBuilder();
    /// <summary>
    /// Linear scan by reference equality.
    /// </summary>
    bool isin(GameObject a, List<GameObject> t) {
        foreach (GameObject t1 in t)
        {
            if (a == t1) {
                return true;
            }
        }
        return false;
    }
    GameObject sm;
    Vector2 sme,p= Vector2.zero;
    private void Update()
    {
        shift = Input.GetKey(KeyCode.LeftShift);
        unit_select();
        drow_XYWH();
        nawkC();
        touch_go_unit();
        
    }

    private void touch_go_unit()
    {
        
        // Runs only while attack mode is armed or on a right click, and never with a menu open.
        if(atac || Input.GetMouseButtonDown(1))
        if (NoMenu())
        {   
            // A right click always gives an order; a left click does so only in attack mode.
            if (Input.GetMouseButtonDown(1) || Input.GetMouseButtonDown(0) && atac ) 
            {
                R = Camera.main.ScreenPointToRay(Input.mousePosition);
                if (Physics.Raycast(R, out RaycastHit hit))
                {
                    if (Input.GetMouseButtonDown(1))
                    {
                        // x is the number of units in the last, partial row of four, and y is the
                        // number of units in full rows.
                        Vector2 count = new Vector2(uni.Count % 4, uni.Count / 4 * 4);
                        for (int i = 0; i < uni.Count; i++)
                        {
                            // Full rows sit at x offsets -4, -2, 0 and 2, with 2 more z per row,
                            // and the leftover row is shifted by count.x·0.75 to centre it. With 6
                            // units, count is (2, 4): units 0–3 get x -4..2 at z 0, and units 4
                            // and 5 get x -3 and -1 at z 2.
                            if (i<count.y)
                                uni[i].GetComponent<pathunit>().Brain.Go(hit.point + new Vector3((i % 4 - 2), 0f, (i / 4)) * 2,shift);
                            else
                                uni[i].GetComponent<pathunit>().Brain.Go(hit.point + new Vector3(i % 4 - count.x* 3f/4f, 0f, (i / 4)) * 2, shift);


                        }
                    }
                    else if (!isin(hit.collider.gameObject, zapr))
                    {
                        for (int i = 0; i < uni.Count; i++)
                        {
                            // Every selected unit follows the clicked object as a type 2 request.
                            uni[i].GetComponent<pathunit>().Brain.Go(hit.collider.gameObject,shift);
                        }
                    }

                }
                // Any order click disarms attack mode, even when the ray hits nothing.
                atac = false;
            }
        }
        // Q arms attack mode, and it stays armed after Q is released until the next order click.
        if (!atac)
            atac = Input.GetKey(KeyCode.Q);
    }




    /// <summary>
    /// Always returns 3 rows of 4. Slots with no group, no entry or a null entry get the nonese
    /// placeholder.
    /// </summary>
    List<List<Texture2D>> imagsaps_to_Texture2d(imagpass at)
    {
        var groups = at.GetGroups();
        List<List<Texture2D>> textures = new List<List<Texture2D>>();
        List<Texture2D> row;
        for (int i = 0; i < 3; i++)
        {
            row = new List<Texture2D>();
            for (int j = 0; j < 4; j++)
            {
                if ((groups.Count-1) >= i)
                {
                    if ((groups[i].Count-1) >= j)
                    {
                        if (groups[i][j] != null)
                        {
                            row.Add(groups[i][j].imag);
                            
                        }
                        else
                            row.Add(nonese);
                    }
                    else
                        row.Add(nonese);
                }
                else
                    row.Add(nonese);
            }
            textures.Add(row);
        }
        return textures;
    }
    private void nawkC()
    {
        // A new selection or a finished command resets the menu to the first selected unit's root
        // node and clears the path.
        if (uni.Count != 0)
            if (_GCount == 0)
            {
                _imagsaps = uni[0].GetComponent<pathunit>().imagsap;
                put = new System.Text.StringBuilder();
            }
        #region обновление кнопок
        _GCount = uni.Count;
        // The grid is re-textured every frame from the current node; with nothing selected, every
        // slot shows the placeholder instead.
        if (uni.Count != 0)
        {
            nawk.SetTextureGrid(imagsaps_to_Texture2d(_imagsaps));
            if (nawk.chec_BTU())
            {
                // Row and column of the first pressed button. A press outside the node's groups or
                // on a null entry is consumed and ignored.
                int[] g = nawk.ConsumeFirstSlot();
                if (g[0] < _imagsaps.GetGroups().Count && g[1] < _imagsaps.GetGroups()[g[0]].Count)
                {
                    if (_imagsaps.GetGroups()[g[0]][g[1]] != null)
                    {
                        _imagsaps = _imagsaps.GetGroups()[g[0]][g[1]];
                        // Node names build an underscore-separated path, so "a" then "b" gives
                        // "a_b_" before the trailing underscore is cut.
                        put.Append(_imagsaps.get_name() + "_");
                        // A node with perexod false ends the path: it is passed to do_nawok with
                        // the first selected unit, and the menu restarts next frame.
                        if (!_imagsaps.perexod)
                        {
                            put.Remove(put.Length - 1, 1);
                            _imagsaps.do_nawok(uni[0], put.ToString());
                            _GCount = 0;
                        }
                    }
                }
            }
        }
        #endregion
        else
            nawk.SetAllTextures(nonese);
    }
    /// <summary>
    /// Casts rays through the four screen corners, using the canvas size as the far corner, and
    /// converts the ground hits to minimap pixels. A corner whose ray misses keeps last frame's
    /// value.
    /// </summary>
    private void drow_XYWH() {
        R = Camera.main.ScreenPointToRay(Vector3.zero);
        Debug.DrawRay(R.origin, R.direction*100);
        if (Physics.Raycast(R, out RaycastHit hit))
        {
            xy = Map.WorldToMap(hit.point);
        }

        R = Camera.main.ScreenPointToRay(CanvasV);
        Debug.DrawRay(R.origin, R.direction * 100);
        if (Physics.Raycast(R, out hit))
        {
            wh = Map.WorldToMap(hit.point);
        }

        R = Camera.main.ScreenPointToRay(new Vector3(CanvasV.x, 0f));
        Debug.DrawRay(R.origin, R.direction * 100);
        if (Physics.Raycast(R, out hit))
        {
            wy = Map.WorldToMap(hit.point);
        }

        R = Camera.main.ScreenPointToRay(new Vector3(0f, CanvasV.y));
        Debug.DrawRay(R.origin, R.direction * 100);
        if (Physics.Raycast(R, out hit))
        {
            xh = Map.WorldToMap(hit.point);
        }
        // Clears the map, redraws the camera footprint as a four-sided outline, then marks each
        // owned unit with a 2×2 blue square.
        Map.FillMap(Color.clear);
        Map.DrawLine(xy, xh, Color.white);
        Map.DrawLine(wh, xh, Color.white);
        Map.DrawLine(wh, wy, Color.white);
        Map.DrawLine(wy, xy, Color.white);
        for (int i = 0; i< OwnedUnits.Count; i++)
        {
            Map.DrawRect(Map.WorldToMap(OwnedUnits[i].transform.position) - new Vector2(1, 1), new Vector2(2, 2), new Color(0.2f,0.46666667f,1f,1));
        }
    }
    /// <summary>
    /// entri and ExitMenu count nested menus, and NoMenu treats zero or less as no menu open.
    /// </summary>
    public void ExitMenu()
    {
        sostoe--;
    }
    public void entri()
    {
        sostoe++;
    }
    int sostoe = 0;
    bool flag_activate_unit_select = false;
    GameObject bilder;
    UnitBehaviour unit;
    Color color;

    public bool NoMenu()
    {
        return sostoe <= 0;
    }
    /// <summary>
    /// Starts placement mode: a is the ghost that follows the mouse, t the unit that receives
    /// placed sites and tg their colour.
    /// </summary>
    public void biders(GameObject a, UnitBehaviour t, Color tg)
    {
        bilder = a;
        unit = t;
        color = tg;
    }
    private void unit_select()
    {
        if (bilder == null) {
            // A drag starts only with the left button, no menu open, no drag in progress and
            // attack mode off.
            if (Input.GetMouseButtonDown(0) && NoMenu() && !flag_activate_unit_select && !atac)
            {
                Star = Input.mousePosition;
                flag_activate_unit_select = true;
            }

            if (Input.GetMouseButton(0) && flag_activate_unit_select && !atac)
            {
                Con = Input.mousePosition;
                Star1 = Vector2.Min(Star, Con);
                Con1 = Vector2.Max(Star, Con);
                p = Con1 - Star1;
                // The box is kept as min and max corners, so dragging in any direction gives a
                // positive size.
                RT.anchoredPosition = Star1 + p / 2;
                RT.sizeDelta = p;
            }
            if (Input.GetMouseButtonUp(0) && !atac && flag_activate_unit_select)
            {
                flag_activate_unit_select = false;
                RT.sizeDelta = Vector2.zero;
                // Uses the rectangle from the last drag frame. A click without movement has zero
                // size and selects nothing.
                Rect selection = new Rect(Star1, p);
                // Without shift the selection is replaced, so a plain click clears it. With shift,
                // units are added without duplicates.
                if (!Input.GetKey(KeyCode.LeftShift))
                {
                    uni = new List<GameObject>();
                }
                // Forces the command grid back to its root.
                _GCount = 0;

                for (int i = 0; i < OwnedUnits.Count; i++)
                {
                    sm = OwnedUnits[i];
                    sme = Camera.main.WorldToScreenPoint(sm.transform.position);
                    if (selection.Contains(sme) && !uni.Contains(sm))
                    {
                        uni.Add(sm);
                    }
                }
            }
        }
        else {
            // Placement mode; every action below needs the mouse ray to hit something.
            R = Camera.main.ScreenPointToRay(Input.mousePosition);
            if (Physics.Raycast(R, out RaycastHit hit))
            {
                Vector2 xz = Vector2xz(hit.point);
                // Snaps the ghost to whole x and z by truncation toward zero (3.7 → 3, -3.7 → -3)
                // and rests it on the hit surface by half its height.
                bilder.transform.position = new Vector3((int)xz.x, hit.point.y + bilder.transform.localScale.y / 2, (int)xz.y);
                // Shift-click places a copy and keeps the ghost for more sites, and each copy is
                // appended to the builder's queue.
                if (Input.GetMouseButtonDown(0) && shift)
                { 
                    GameObject site = Instantiate(bilder);
                    site.GetComponent<MeshRenderer>().material.color = color;
                    unit.response(site, shift);
                    print(1);
                }
                // A plain click turns the ghost itself into the site, replaces the builder's queue
                // with it and ends placement.
                if (Input.GetMouseButtonDown(0) && !shift)
                {
                    bilder.GetComponent<MeshRenderer>().material.color = color;
                    unit.response(bilder, shift);
                    print(0);
                    bilder = null;
                }
                // A right click cancels placement and destroys the ghost.
                if (Input.GetMouseButtonDown(1))
                {
                    Destroy(bilder);
                    bilder = null;
                }
            }
        }
    }
}

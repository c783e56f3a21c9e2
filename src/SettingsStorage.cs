/*
 * Holds one satings object and stores it as JSON in a folder under the user's application-data
 * directory. Awake builds the folder path and loads any existing file, so Get_satings returns
 * saved values to callers that run after Awake. Save_satings writes the current object back.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using System.IO;

public class SettingsStorage : MonoBehaviour
{
    protected string path_Appdata;
    protected string path_fail;

    protected string fileName = "satings.json";

    protected satings satingsf = new satings();

    public void Save_satings()
    {
        Directory.CreateDirectory(path_fail);
        File.WriteAllText(path_fail + Path.DirectorySeparatorChar + fileName, satingsf.tojson());
    }

    public void lood_Save()
    {
        string path = path_fail + Path.DirectorySeparatorChar + fileName;
        if (File.Exists(path))
        {
            using (StreamReader sr = new StreamReader(path))
            {
                string contens = sr.ReadToEnd();
                // fromjson returns a new object, which replaces the reference that Get_satings
                // hands out.
                satingsf =  satingsf.fromjson(contens);
            }
        }
    }

    public satings Get_satings()
    {
        return satingsf;
    }



    private void Awake()
    {
        path_Appdata = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) + Path.DirectorySeparatorChar;
        path_fail = path_Appdata + "Age of Energy War of Factions";

        lood_Save();
    }

}

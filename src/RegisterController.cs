/*
 * Draws a registration form on each GUI pass and, when Register is clicked with all three fields
 * non-blank, adds a player. Players are stored as four PlayerPrefsX arrays that line up by index,
 * so each new entry is pushed to all four together. A username that matches an existing one,
 * ignoring case, adds nothing; otherwise the player is saved with score 0 and scene 0 is loaded.
 */
using System;
using System.Collections;
using UnityEngine;

public class RegisterController : MonoBehaviour
{
    public GUISkin theme;
    public string pUsername=string.Empty;
    public string pName=string.Empty;
    public string pSurname=string.Empty;

    public void  Start (){}

    public void  Update (){}

    public void  OnGUI (){
        GUI.skin = theme;

        // Both coordinates are the screen position of the world origin, so every rect below is a
        // pixel offset from that point.
        var X=Camera.main.WorldToScreenPoint(new Vector3(0,0,0)).x;
        var Y=Camera.main.WorldToScreenPoint(new Vector3(0,0,0)).y;
        GUI.Label(new Rect(X-100,Y-40,150,30),"Name:");
        pName=GUI.TextField(new Rect(X+50,Y-40,250,30),pName, 40);
        GUI.Label(new Rect(X-183,Y-10,200,30),"Surname:");
        pSurname=GUI.TextField(new Rect(X+50,Y-10,250,30),pSurname, 40);
        GUI.Label(new Rect(X-210,Y+20,250,30),"Username:");
        pUsername=GUI.TextField(new Rect(X+50,Y+20,250,30),pUsername, 40);

        GUI.color = Color.red;
        // The font size is changed on the shared skin itself, so the warning draws at 20 and the
        // button at 30.
        theme.label.fontSize = 20;
        GUI.Label(new Rect(X-400,Y+50,1500,30),"If you cannot register, please change your username");

        GUI.color = Color.white;
        theme.label.fontSize = 30;
        // GUI.Button is evaluated first, so the button is always drawn, and Trim makes a field of
        // only spaces count as blank.
        if (GUI.Button(new Rect(X-150,Y+100,300,30),"Register")&&pName.Trim()!=string.Empty&&pSurname.Trim()!=string.Empty&&pUsername.Trim()!=string.Empty)
        {
            string[] PlayerArray=PlayerPrefsX.GetStringArray("Usernames");
            int[] ScoreArray=PlayerPrefsX.GetIntArray("Scores");
            string[] SurnameArray=PlayerPrefsX.GetStringArray("Surnames");
            string[] NameArray=PlayerPrefsX.GetStringArray("Names");

            // The arrays are wrapped so Push can be used, then turned back into built-in arrays
            // with ToBuiltin before saving.
            var pArray=new UnityScript.Lang.Array((IEnumerable)PlayerArray);
            var sArray=new UnityScript.Lang.Array((IEnumerable)ScoreArray);
            var nArray=new UnityScript.Lang.Array((IEnumerable)NameArray);
            var suArray=new UnityScript.Lang.Array((IEnumerable)SurnameArray);

            bool exist = false;
            for(var i=0;i<=pArray.length-1;i++){
                // Both sides are lowercased, so "Alice" matches "alice".
                if(pUsername.ToLower() == pArray[i].ToString().ToLower())
                    exist=true;
            }

            if(!exist){
                pArray.Push(pUsername);
                sArray.Push(0);
                nArray.Push(pName);
                suArray.Push(pSurname);
                PlayerArray = pArray.ToBuiltin(typeof(string)) as string[];
                ScoreArray = sArray.ToBuiltin(typeof(int)) as int[];
                NameArray = nArray.ToBuiltin(typeof(string)) as string[];
                SurnameArray = suArray.ToBuiltin(typeof(string)) as string[];

                PlayerPrefsX.SetStringArray("Usernames",PlayerArray);
                PlayerPrefsX.SetIntArray("Scores",ScoreArray);
                PlayerPrefsX.SetStringArray("Names",NameArray);
                PlayerPrefsX.SetStringArray("Surnames",SurnameArray);
                // This is reached only after a save, so a rejected username leaves the form on
                // screen.
                Application.LoadLevel(0);
            }
        }
    }
}

[Serializable]
public enum ArrayType{
    Float,
    Int32,
    Bool,
    String,
    Vector2,
    Vector3,
    Quaternion,
    Color,
}

/*
 * Exposes a lazily created single instance whose FuncShowLogic and GameShowUpdate do nothing.
 * Instance creates the object on first read and returns that same object on every later read.
 */
using UnityEngine;
using System.Xml.Serialization;

public class GunshipGameLogShow
{
    private static GunshipGameLogShow _instance;

    public static GunshipGameLogShow Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new GunshipGameLogShow();
            }

            return _instance;
        }
    }

    public void FuncShowLogic()
    {
    }

    public void GameShowUpdate()
    {
    }
}

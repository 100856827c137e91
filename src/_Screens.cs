/*
 * One entry of GameManager.Screens: a screen name and the object shown for it.
 */
using UnityEngine;
using System;

[Serializable]
public class _Screens
{
    public ScreenName _ScreenName;
    public GameObject ScreenObject;
}

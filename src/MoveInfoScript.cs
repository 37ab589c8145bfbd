/*
 * Unity component holding one public integer field; its constructor, Update and Main methods are
 * empty.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class MoveInfoScript : MonoBehaviour
{
    public int iPassInt00;

    public MoveInfoScript()
    {
    }

    public virtual void Update()
    {
    }

    public virtual void Main()
    {
    }

} // class MoveInfoScript

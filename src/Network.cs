/*
 * Unity component with no fields; its constructor and Main are empty.
 */
using System;
using UnityEngine;

[Serializable]
public class Network : MonoBehaviour
{
    public Network()
    {
    }

    public virtual void Main()
    {
    }

} // class Network

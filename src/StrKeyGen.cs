/*
 * Init always returns null, and the class has no other members.
 */
using System;
using System.Collections;

[Serializable]
public static class StrKeyGen
{
    public static Hashtable Init()
    {
        return null;
    }

} // class StrKeyGen

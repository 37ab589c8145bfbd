/*
 * Declares an empty component whose Update, Main and constructor do nothing.
 */
using UnityEngine;
using System;

[System.Serializable]
public class DataTable : MonoBehaviour
{
	public virtual void Update()
	{
	}

	public virtual void Main()
	{
	}

	public DataTable()
	{
	}
}

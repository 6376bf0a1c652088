/*
 * Row that SQLite4Unity3d maps to a table, holding an open flag and two counters per id.
 */
using UnityEngine;
using SQLite4Unity3d;

public class LevelsModel{

	public LevelsModel () {}

	/// <summary>
	/// SQLite assigns the id on insert, so new rows need not set it.
	/// </summary>
	[PrimaryKey, AutoIncrement]
	public int id { get; set; }
	public bool open { get; set; }
	public int countStar { get; set; }
    public int currentResult { get; set; }
}

/*
 * A league entry with id, type and medal count. It is built from a description dictionary keyed
 * id, type and medals, and saved or restored with short keys id, t and nm.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class League
{
	public enum Type
	{
		BRONZE,
		SILVER,
		GOLD,
		PLATINUM,
		DIAMOND
	}
	
	public int id;
	public Type type;
	public decimal numberOfMedals;
	
	public League ()
	{
	}
	
	public void init(IDictionary desc)
	{
		this.id = int.Parse(desc["id"].ToString());
		// Enum.Parse is case-sensitive here, so the text must match a member such as GOLD exactly.
		this.type = (Type) Enum.Parse(typeof(Type), desc["type"].ToString());
		this.numberOfMedals = decimal.Parse(desc["medals"].ToString());
	}

	public Dictionary<string,object> serialize()
	{
		Dictionary<string,object> item = new Dictionary<string, object>();
		
		item.Add("id", this.id);
		item.Add("t", this.type.ToString());
		item.Add("nm", this.numberOfMedals);

		return item;
	}

	public void deserialize(IDictionary data)
	{
		this.id = int.Parse(data["id"].ToString());
		this.type = (Type) Enum.Parse(typeof(Type), data["t"].ToString());
		this.numberOfMedals = decimal.Parse(data["nm"].ToString());
	}
}

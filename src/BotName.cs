/*
 * A bot's display name and whether it is free; new names start free.
 */
using System;

[Serializable]
public class BotName {
	public string name;
	public bool isFree = true;
}

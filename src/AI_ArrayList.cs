using System;
using System.Collections.Generic;

/// <summary>
/// A list of units: the pool's lists, a group's members and Hostile_AI's base list.
/// </summary>
[Serializable]
public class AI_ArrayList : List<Base_AI>
{
}

/*
 * A Unity asset that holds an editable list of item definitions.
 */
using System.Collections.Generic;
using UnityEngine;

public class BaseItemList : ScriptableObject
{
    public List<BaseItem> list;
}

/*
 * A plain data row holding an id and a resource name.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class EmblemBackSkinData
{
    public int uID;
    public string rescName;
}

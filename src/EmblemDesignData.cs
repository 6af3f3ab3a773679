/*
 * A plain data row: an id, a tooltip number, a show flag and a resource name.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class EmblemDesignData
{
    public int uID;
    public int tooltipNO;
    public bool isShow;
    public string rescName;
}

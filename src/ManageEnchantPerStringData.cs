/*
 * Plain holder for a min and max double with a string ID.
 */
using UnityEngine;

public class ManageEnchantPerStringData
{
    public double min;
    public double max;
    public int stringID;
}

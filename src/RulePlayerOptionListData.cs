/*
 * Holds one option type and its filter entries, each with index, values, string ID and costs;
 * construction starts at type 0 with an empty list.
 */
using UnityEngine;
using System.Collections.Generic;

public class RulePlayerOptionListData
{
    public class OptionFilterInfo
    {
        public int filterType;
        public byte optionIndex;
        public int optionValue1;
        public int optionValue2;
        public int optionStringID;
        public long optionCost;
        public long optionRealCost;
    }

    public byte optionType;
    public List<OptionFilterInfo> filterInfoList;

    public RulePlayerOptionListData()
    {
        this.optionType = 0;
        this.filterInfoList = new List<OptionFilterInfo>();
    }
}

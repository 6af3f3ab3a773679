/*
 * Holds one roulette board of a given type with eight item slots. A board is valid only when every
 * slot holds a valid item. Also holds the roulette event type and two extra probability values.
 */
using UnityEngine;


namespace Roulette
{
    public class RouletteData
    {
        public eType type;
        public ItemUnitEx[] items;

        public RouletteData(eType type)
        {
            this.type = type;
            // All eight slots start null, so a new board is not valid.
            items = new ItemUnitEx[8];
        }

        public bool isValid
        {
            get
            {
                foreach (ItemUnitEx value in items)
                {
                    if (value == null || !value.isValid)
                        return false;
                }

                return true;
            }
        }

        /// <summary>
        /// Empties the slots but keeps the array, which leaves the board invalid until it is
        /// refilled.
        /// </summary>
        public void Clear()
        {
            for (int i = 0; i < items.Length; i++)
                items[i] = null;
        }
    }

    public class RouletteEventData
    {
        public eEventType eventType;
        public float[] addProbEventValue;

        public RouletteEventData()
        {
            eventType = eEventType.NONE;
            // Two entries, which RouletteManager indexes by roulette type minus one.
            addProbEventValue = new float[2];
            for (int i = 0; i < 2; i++)
                addProbEventValue[i] = 0.0f;
        }
    }
}

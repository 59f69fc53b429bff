/*
 * Plain serializable record of one shop item's name, cost and stats, with no behavior of its own.
 */
using System;

namespace BraroLia.LANRIDORShop {
    [Serializable]
    public class ItemBalanceSerialized {
        public string name;
        public bool onStart;
        public int cost;
        public float shootSpeed;
        public int endurance;
        public int resist;
        public int hpBonus;
        public int mpBonus;
        public int dmg;
    }
}

namespace BraroLia.LANRIDORShop {
	using System.Collections.Generic;

	/// <summary>
	/// One row of the skills sheet: the value before any level, the value at levels 1..n, and the
	/// price of each next level.
	/// </summary>
	public class SkillBalance {
		public string name;
		public int baseValue;
		public List<int> values = new List<int>();
		// costs[level] is the price of the next level; the max level has an entry too.
		public List<int> costs = new List<int>();

		public SkillBalance(string name, Dictionary<string, int> row) {
			this.name = name;
			baseValue = row["base"];
			for (int i = 1; row.ContainsKey("value" + i); i++) {
				values.Add(row["value" + i]);
			}
			for (int i = 0; row.ContainsKey("cost" + i); i++) {
				costs.Add(row["cost" + i]);
			}
		}
	}
}

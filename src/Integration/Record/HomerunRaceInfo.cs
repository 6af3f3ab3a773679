/*
 * Collects home-run race player records into four ranking lists (points, distances, home runs,
 * combos), which callers fill through the Add methods and then order together with Sort. Init
 * swaps in new empty lists, while Clear empties the current lists in place, so outside references
 * to them see the change.
 */
using System;
using System.Collections.Generic;
namespace Integration.Record
{
	public class HomerunRaceInfo
	{
		private Dictionary<int, HomerunRacePlayerRecord> dicHomerunRec;

		public List<HomerunRacePlayerRecord> lstPoints;

		public List<HomerunRacePlayerRecord> lstDistances;

		public List<HomerunRacePlayerRecord> lstHomeruns;

		public List<HomerunRacePlayerRecord> lstCombos;

		/// <summary>
		/// True only when the distance list exists and holds at least one record; the other three
		/// lists are not checked.
		/// </summary>
		public bool isValid
		{
			get
			{
				return this.lstDistances != null && 0 < this.lstDistances.Count;
			}
		}

		public HomerunRaceInfo()
		{
			this.Init();
		}

		public void Init()
		{
			this.dicHomerunRec = new Dictionary<int, HomerunRacePlayerRecord>();
			this.lstPoints = new List<HomerunRacePlayerRecord>();
			this.lstDistances = new List<HomerunRacePlayerRecord>();
			this.lstHomeruns = new List<HomerunRacePlayerRecord>();
			this.lstCombos = new List<HomerunRacePlayerRecord>();
		}

		public void Clear()
		{
			if (this.lstPoints != null)
			{
				this.lstPoints.Clear();
			}
			if (this.lstDistances != null)
			{
				this.lstDistances.Clear();
			}
			if (this.lstHomeruns != null)
			{
				this.lstHomeruns.Clear();
			}
			if (this.lstCombos != null)
			{
				this.lstCombos.Clear();
			}
		}

		/// <summary>
		/// The lists are public fields, so they can be set to null from outside; each Add method
		/// then drops the record without an error.
		/// </summary>
		public void AddPoint(HomerunRacePlayerRecord rec)
		{
			if (this.lstPoints != null)
			{
				this.lstPoints.Add(rec);
			}
		}

		public void AddDistance(HomerunRacePlayerRecord rec)
		{
			if (this.lstDistances != null)
			{
				this.lstDistances.Add(rec);
			}
		}

		public void AddHomerun(HomerunRacePlayerRecord rec)
		{
			if (this.lstHomeruns != null)
			{
				this.lstHomeruns.Add(rec);
			}
		}

		public void AddCombo(HomerunRacePlayerRecord rec)
		{
			if (this.lstCombos != null)
			{
				this.lstCombos.Add(rec);
			}
		}

		/// <summary>
		/// Orders every list with HomerunRacePlayerRecord.CompareByRankNo. Unlike the Add methods,
		/// it does not check for null and throws if a list was set to null. List.Sort is not
		/// stable, so records that compare equal may change order.
		/// </summary>
		public void Sort()
		{
			this.lstPoints.Sort(new Comparison<HomerunRacePlayerRecord>(HomerunRacePlayerRecord.CompareByRankNo));
			this.lstDistances.Sort(new Comparison<HomerunRacePlayerRecord>(HomerunRacePlayerRecord.CompareByRankNo));
			this.lstHomeruns.Sort(new Comparison<HomerunRacePlayerRecord>(HomerunRacePlayerRecord.CompareByRankNo));
			this.lstCombos.Sort(new Comparison<HomerunRacePlayerRecord>(HomerunRacePlayerRecord.CompareByRankNo));
		}
	}
}

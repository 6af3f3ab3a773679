/*
 * Holds one versus mode and fetches that mode's VersusInfo from the VersusManager singleton on
 * first use.
 */
using LitJson;
using UnitEnum;

namespace VersusMode
{
	public class SetInfo
	{
		public Versus.eModeType modeType;

		private VersusInfo _vsInfo;

		public SetInfo(Versus.eModeType mode)
		{
			this.modeType = mode;
		}

		public VersusManager versusMgr
		{
			get
			{
				return Singleton<VersusManager>.Inst;
			}
		}

		public VersusInfo vsInfo
		{
			get
			{
				// Cached after the first read; changing modeType later keeps the old info.
				if (this._vsInfo == null)
				{
					this._vsInfo = this.versusMgr.GetVersusInfo(this.modeType);
				}
				return this._vsInfo;
			}
		}
	}
}

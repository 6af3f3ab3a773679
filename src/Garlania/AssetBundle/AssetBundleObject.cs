/*
 * Holds a loaded UnityEngine.AssetBundle as a disposable object. Dispose unloads the bundle
 * together with the assets loaded from it, drops the reference and then runs the base class
 * disposal.
 */
namespace Garlania.AssetBundle
{
	public class AssetBundleObject : UnmanagedObject
	{
		#region property
		
		public UnityEngine.AssetBundle assetBundle
		{
			get;
			private set;
		}
		
		#endregion

		#region member
		private bool m_bDispoed = false;
		
		public readonly bool isStatic;
		#endregion

        #region constructor(destructor)

        public AssetBundleObject(UnityEngine.AssetBundle bundle) : this( bundle, false)
        {}
        
		public AssetBundleObject(UnityEngine.AssetBundle bundle, bool bStatic)
		{
			this.assetBundle = bundle;
			this.isStatic = bStatic;
        }

		protected override void Dispose(bool isDisposing)
		{
			if( m_bDispoed ) return;

			assetBundle.Unload(true);
			assetBundle = null;
			
			base.Dispose(isDisposing);

			// Set last, so a second Dispose returns at once instead of touching the bundle
			// reference that is now null.
			m_bDispoed = true;
		}
        #endregion

    }
}

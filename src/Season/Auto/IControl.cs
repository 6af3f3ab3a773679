/*
 * UI hooks taking play and max counts, a break hook, and Step-tagged logging.
 */
namespace Season.Auto
{
	public interface IControl
	{
        void OnActiveUI( int playCount, int maxCount, dgOnUIEvent onBreak );
        void OnRefreshUI(int playCount, int maxCount);
        void OnBreakUI();
		void OnLOG(Step step, string logInfo);
	}
}

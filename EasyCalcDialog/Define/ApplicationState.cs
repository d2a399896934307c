/*
 * Three application states, which take the default values 0, 1 and 2.
 */
namespace EasyCalcDialog.Define
{
	public enum ApplicationState
	{
		Starting,
		ProjectOpenning,
		Operation,
	}
}

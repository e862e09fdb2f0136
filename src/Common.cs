/*
 * Declares an internal class that has only an empty constructor.
 */
namespace LOOP.Controls.Web.UI
{
	internal class Common
	{
		public Common()
		{
		}
	}
}

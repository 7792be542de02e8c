/*
 * Throws ArgumentNullException, with the parameter name "instance", when given null; otherwise it
 * does nothing.
 */
namespace Privavan.Windows.Music
{
	public static class Guard
	{
		public static void IsNotNull(object instance)
		{
			if (instance == null)
			{
				throw new System.ArgumentNullException("instance", "Instance was null.");
			}
		}
	}
}

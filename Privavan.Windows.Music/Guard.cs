namespace Privavan.Windows.Music
{
	public static class Guard
	{
		public static void IsNotNull(object instace)
		{
			if (instace == null)
			{
				throw new System.ArgumentNullException("instace", "Instance was null.");
			}
		}
	}
}

/// <summary>
/// Adds count terms, each ratio times the one before; 5, 3, 2 gives 5 + 15 = 20.
/// </summary>
public static class Helper {

	public static float GeometricSeries(float first, float ratio, int count)
	{
		float sum = 0f;
		float term = first;
		for(int i = 0; i < count; i++)
		{
			sum += term;
			term *= ratio;
		}
		return sum;
	}
}

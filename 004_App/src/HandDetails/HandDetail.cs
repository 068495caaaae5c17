/*
 * Value struct describing one hand entry: id, seat position and flags, several float measures,
 * text fields and a suggested amount.
 */
namespace HandDetails
{
	
	internal struct HandDetail
	{
		public int Id;
		
		public bool IsActive;
		
		public int Position;
		
		public bool IsHero;
		
		public bool IsVisible;
		
		public float Confidence;
		
		public float Threshold;
		
		public float Rate;
		
		public float Score;
		
		public float Margin;
		
		public float Ratio;
		
		public string Title;
		
		public string Note;
		public int SuggestedAmount;
	}
}

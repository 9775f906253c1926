namespace CookieSpy.Client.ViewModels
{
	public enum ExamineOptions
	{
		All = 0,
		Host = 2,
		Path = 4,
		Name = 8,
		Value = 16
	}
}

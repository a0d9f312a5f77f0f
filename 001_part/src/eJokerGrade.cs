/// <summary>
/// Joker card grades as the texts show them (joker_card1..6 = grade * 1000 + 999).
/// </summary>
public enum eJokerGrade
{
	One = 1,
	Two,
	Three,
	Four,
	Five,
	Six,
}

/// <summary>
/// Car grades as the exchange ticket texts show them (exchange_ticket_normal3..6).
/// </summary>
public enum eGarageGrade
{
	B = 3,
	A = 4,
	S = 5,
	SS = 6,
}

/// <summary>
/// Global enumerations used across the game; each except Kaynak starts with None.
/// </summary>
public enum Binalar
{
	None,
	Kale,
	Balon,
	Okcu,
	Havan,
	Isinlama,
	Dondurucu,
}
public enum MessageBoxType
{	
	None,	
	OkCancel,	
	YesNo,	
	OnlyOk,
	OnlyCancel,
	Wait,
}
public enum AlertType
{	
	None,
	Info,
	Question,	
	Warning,
	Stars,
	Coin,
	Cristal,
	Archer,
}
public enum Kaynak
{	
	Altin,	
	Kristal,	
}

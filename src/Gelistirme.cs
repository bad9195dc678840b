/// <summary>
/// Plain data holder with no methods: seviye and its current values, their next* and max*
/// counterparts, xp, isimKey, durum, and two prices each paired with a Kaynak type.
/// </summary>
public class Gelistirme  {
	public string isimKey;
	public bool durum;
	
	public int seviye;
	public float saldiriGucu;
	public float savunmaGucu;
	public float uretimHizi;
	public int uretimFiyat;
	public Kaynak uretimFiyatTuru;
	public int ekstra;
	
	public float nextSaldiri;
	public float nextSavunma;
	public float nextUretim;
	public int nextEkstra;
	
	public int maxSeviye;
	public float maxSaldiri;
	public float maxSavunma;
	public float maxUretim;
	public int xp;
	
	public int fiyat;
	public Kaynak fiyatTuru;
	
	
}

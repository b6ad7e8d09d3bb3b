/*
 * Builds two fixed lookup tables in the constructor and returns one entry per key, or null for any
 * miss. The stage table is keyed by area number, then stage number. The billing table is keyed by
 * product key, and InAppBilling passes getBillingToken's result into revenue tracking after a
 * XimPay payment completes.
 */
using System.Collections.Generic;

public class JpManager : SingleInstance<JpManager>
{
	/// <summary>
	/// Outer key is the area number, inner key the stage number; only areas 1 to 3 exist.
	/// </summary>
	private Dictionary<int, Dictionary<int, string>> StageTokenDic = new Dictionary<int, Dictionary<int, string>>();
	/// <summary>
	/// Keys match the product keys kept in InAppBilling._PayKey.
	/// </summary>
	private Dictionary<string, string> InAppBillingDic = new Dictionary<string, string>();
	
	public JpManager()
	{
		// The inner dictionaries must exist before the Add calls below index into them; any other
		// area number would throw KeyNotFoundException there.
		StageTokenDic.Add(1, new Dictionary<int,string>());
		StageTokenDic.Add(2, new Dictionary<int,string>());
		StageTokenDic.Add(3, new Dictionary<int,string>());

		//area 1
		StageTokenDic[1].Add(2, "ewo2bi");
		// Area 1 has entries for stages 2 to 15 only, so getStageToken(1, 1, 0) returns null.
		StageTokenDic[1].Add(3, "t6wt0e");
		StageTokenDic[1].Add(4, "dxyawi");
		StageTokenDic[1].Add(5, "145c99");
		StageTokenDic[1].Add(6, "kq2l1c");
		StageTokenDic[1].Add(7, "gt2kse");
		StageTokenDic[1].Add(8, "c3jgha");
		StageTokenDic[1].Add(9, "6jao3r");
		StageTokenDic[1].Add(10, "ckb1ve");
		StageTokenDic[1].Add(11, "gosa19");
		StageTokenDic[1].Add(12, "8tunhm");
		StageTokenDic[1].Add(13, "uqft4v");
		StageTokenDic[1].Add(14, "ziajnk");
		StageTokenDic[1].Add(15, "w0w1ji");
		
		//area 2
		StageTokenDic[2].Add(1, "cfxg4e");
		// Area 2 covers stages 1 to 15, and area 3 only stage 1.
		StageTokenDic[2].Add(2, "uo9ess");
		StageTokenDic[2].Add(3, "ucl3an");
		StageTokenDic[2].Add(4, "c3ape3");
		StageTokenDic[2].Add(5, "mcvm3q");
		StageTokenDic[2].Add(6, "odde6j");
		StageTokenDic[2].Add(7, "mk1hxh");
		StageTokenDic[2].Add(8, "rasz15");
		StageTokenDic[2].Add(9, "dot0rt");
		StageTokenDic[2].Add(10, "5ikx6u");
		StageTokenDic[2].Add(11, "618433");
		StageTokenDic[2].Add(12, "8iu6xs");
		StageTokenDic[2].Add(13, "wmixpy");
		StageTokenDic[2].Add(14, "pzxry5");
		StageTokenDic[2].Add(15, "8mx6ub");
		
		//area 3
		StageTokenDic[3].Add(1, "ieqomk");

		//in app billing
		InAppBillingDic.Add("jewel15", "f4nr7g");
		// Dictionary.Add throws ArgumentException on a repeated key, so each key may appear once.
		InAppBillingDic.Add("jewel50", "f1zfje");
		InAppBillingDic.Add("jewel100", "wvgqfq");
		InAppBillingDic.Add("jewel210", "xx4k7t");
		InAppBillingDic.Add("jewel650", "sxuj8j");
		InAppBillingDic.Add("jewel1200", "u5nl3m");
		InAppBillingDic.Add("30day50", "v91ipv");
		InAppBillingDic.Add("level300", "fhr471");
		InAppBillingDic.Add("starter30", "z1ic9b");
		InAppBillingDic.Add("opena100", "a8mw4r");
		InAppBillingDic.Add("openb100", "t7vxs9");
		InAppBillingDic.Add("levelupA300", "23j1zy");
		InAppBillingDic.Add("levelupB500", "d2nrku");
		InAppBillingDic.Add("evola500", "dcme38");
		InAppBillingDic.Add("evolb500", "jy3kug");
		InAppBillingDic.Add("special50", "pfa37e");
		InAppBillingDic.Add("platinum100", "cx4hsv");
		InAppBillingDic.Add("platinum300", "pdx55h");
		InAppBillingDic.Add("dia300", "t01qba");
		InAppBillingDic.Add("dia500", "8prg60");
		InAppBillingDic.Add("premium300", "aofzc2");
		InAppBillingDic.Add("premium500", "qly2ve");
		InAppBillingDic.Add("monthly500", "kwtqr3");
		InAppBillingDic.Add("limited500", "qp35ss");
		// Each KNTnn key maps to the same value as the nth key above, so both names of a product
		// return one value.
		InAppBillingDic.Add("KNT01", "f4nr7g");
		InAppBillingDic.Add("KNT02", "f1zfje");
		InAppBillingDic.Add("KNT03", "wvgqfq");
		InAppBillingDic.Add("KNT04", "xx4k7t");
		InAppBillingDic.Add("KNT05", "sxuj8j");
		InAppBillingDic.Add("KNT06", "u5nl3m");
		InAppBillingDic.Add("KNT07", "v91ipv");
		InAppBillingDic.Add("KNT08", "fhr471");
		InAppBillingDic.Add("KNT09", "z1ic9b");
		InAppBillingDic.Add("KNT10", "a8mw4r");
		InAppBillingDic.Add("KNT11", "t7vxs9");
		InAppBillingDic.Add("KNT12", "23j1zy");
		InAppBillingDic.Add("KNT13", "d2nrku");
		InAppBillingDic.Add("KNT14", "dcme38");
		InAppBillingDic.Add("KNT15", "jy3kug");
		InAppBillingDic.Add("KNT16", "pfa37e");
		InAppBillingDic.Add("KNT17", "cx4hsv");
		InAppBillingDic.Add("KNT18", "pdx55h");
		InAppBillingDic.Add("KNT19", "t01qba");
		InAppBillingDic.Add("KNT20", "8prg60");
		InAppBillingDic.Add("KNT21", "aofzc2");
		InAppBillingDic.Add("KNT22", "qly2ve");
		InAppBillingDic.Add("KNT23", "kwtqr3");
		InAppBillingDic.Add("KNT24", "qp35ss");
	}
	
	/// <summary>
	/// Returns an entry only when StageLevel is 0: getStageToken(2, 11, 0) returns area 2's stage
	/// 11 entry, while getStageToken(2, 11, 1) returns null.
	/// </summary>
	public string getStageToken(int AreaNo, int StageNo, int StageLevel)
	{
		if (StageLevel == 0 && StageTokenDic.ContainsKey(AreaNo) && StageTokenDic[AreaNo].ContainsKey(StageNo))
		{
			return StageTokenDic[AreaNo][StageNo];
		}
		
		return null;
	}
	
	/// <summary>
	/// Matching is exact and case-sensitive, so a lower-case knt01 returns null.
	/// </summary>
	public string getBillingToken(string key)
	{
		if (InAppBillingDic.ContainsKey(key))
		{
			return InAppBillingDic[key];
		}
		
		return null;
	}
}

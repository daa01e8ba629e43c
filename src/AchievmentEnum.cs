/// <summary>
/// The achievements, in their numbered order.
/// </summary>
public enum AchievmentEnum {
	e_0_ようこそDortedorへ,
	e_1_ようこそちょゲつくへ,
	e_2_はじめてのお迎え,
	e_3_ギミックマスター,
	e_4_英雄コロリ,
	e_5_みならいロボ,
	e_6_じゅくれんロボ,
	e_7_たつじんロボ,
	e_8_つぶやきのロボ,
	e_9_めげないこころ,
	e_10_不屈のヒーロー,
	e_11_探検家,
	e_12_からくりマイスター,
}

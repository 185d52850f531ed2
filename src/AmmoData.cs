/*
 * Serializable record of one ammo kind: name, damage, price, count, selection and type.
 */
using System;

[Serializable()]
public class AmmoData {

	public string name = "Bullet";
	public int damage = 1;
	public int price = 5;
	public int count = 0;
	public bool isSelected = false;
	public string type = "BULLET";
}

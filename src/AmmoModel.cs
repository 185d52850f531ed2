/*
 * Runtime description of one ammo kind, pairing its icon sprite and prefab with name, damage,
 * price, count, selection and type. The two type constants are the keys that AmmoManager switches
 * on, so a type string outside them is ignored there. The parameterless constructor gives a bullet
 * named "Bullet" with damage 1, price 5 and count 25; the full constructor stores every argument
 * as given, without checks.
 */
using UnityEngine;

public class AmmoModel {

	public const string TYPE_BULLET = "BULLET";
	public const string TYPE_BOMB = "BOMB";

	private Sprite graphic;
	private GameObject prefab;
	private int count;
	private bool isSelected;
	private string name = "Bullet";
	private int damage = 1;
	private int price = 5;
	private string type = "BULLET";

	public AmmoModel(){
		this.graphic = null;
		this.prefab = null;
		this.name = "Bullet";
		this.damage = 1;
		this.price = 5;
		this.count = 25;
		this.isSelected = false;
		this.type = TYPE_BULLET;
	}

	public AmmoModel(Sprite graphic, GameObject gameObject, string name, int damage, int price, int count, bool selected, string type){
		this.prefab = gameObject;
		this.graphic = graphic;
		this.name = name;
		this.damage = damage;
		this.price = price;
		this.count = count;
		this.isSelected = selected;
		this.type = type;
	}

	public string Type
	{
		get{
			return type;
		}
		set{type = value;}
	}
	public bool IsSelected
	{
		get{
			return isSelected;
		}
		set{isSelected = value;}
	}
	
	public int Price
	{
		get{
			return price;
		}
		set{price = value;}
	}
	
	public int Count
	{
		get{
			return count;
		}
		
		set{count = value;}
	}
	
	public int Damage
	{
		get{
			return damage;
		}
		set{
			damage = value;
		}
	}
	
	public string Name
	{
		get{
			return name;
		}

		set{name = value;}
	}

	public GameObject Prefab
	{
		get{
			return prefab;
		}
		set{prefab = value;}
	}

	public Sprite Graphic
	{
		get{
			return graphic;
		}
		set{graphic = value;}
	}
}

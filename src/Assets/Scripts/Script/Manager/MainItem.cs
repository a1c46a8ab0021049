using UnityEngine;

[System.Serializable]
public class ShopItem
{
    public string name;		// Название
    public int nameNum;		// Номер текста
    public int price;		// Цена
    public Texture tex;		// Текстура
    public float texDiff;	// Поворот

    public string about;	// Описание
    public int aboutNum;	// Номер текста

    public string message;	// Сообщение заказа
    public int eventNum;    // Номер события
}

/// <summary>
/// A shop entry that also carries its own list of goods; leadTime is in days.
/// </summary>
[System.Serializable]
public class MainItem : ShopItem
{
    public float leadTime;		// Доставка (дни)
    public ShopItem[] item;		// Товары
}

[System.Serializable]
public class OrderItem : ShopItem
{
    /// <summary>
    /// Group and item numbers locate the ordered goods.
    /// </summary>
    public int groupNum;	// Номер группы
    public int itemNum;		// Номер предмета
}

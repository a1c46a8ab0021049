/*
 * Grows loaded arrays to a needed length so that saves with fewer entries still load. Each
 * overload keeps the old items by index and fills new slots with defaults or new objects. When it
 * grows an array it logs a message. Arrays already long enough, even longer ones, come back
 * unchanged.
 */
using System;

[Serializable]
public class RestoreScript : UnityEngine.MonoBehaviour
{
	public static float[] Restore(float[] v, int num)
	{
		// A null becomes a zero-filled array of length num, which needs no growing and so logs
		// nothing.
		if (v == null)
		{
			v = new float[num];
		}
		if (v.Length < num)
		{
			// For example, {1, 2} with num 4 becomes {1, 2, 0, 0}.
			float[] array = v;
			v = new float[num];
			for (int i = 0; i < num; i++)
			{
				v[i] = default(float);
				if (i < array.Length)
				{
					v[i] = array[i];
				}
			}
			UnityEngine.Debug.Log("Restored float");
		}
		return v;
	}

	public static int[] Restore(int[] v, int num)
	{
		if (v == null)
		{
			v = new int[num];
		}
		if (v.Length < num)
		{
			int[] array = v;
			v = new int[num];
			for (int i = 0; i < num; i++)
			{
				v[i] = default(int);
				if (i < array.Length)
				{
					v[i] = array[i];
				}
			}
			UnityEngine.Debug.Log("Restored int");
		}
		return v;
	}

	public static bool[] Restore(bool[] v, int num)
	{
		if (v == null)
		{
			v = new bool[num];
		}
		if (v.Length < num)
		{
			bool[] array = v;
			v = new bool[num];
			for (int i = 0; i < num; i++)
			{
				v[i] = default(bool);
				if (i < array.Length)
				{
					v[i] = array[i];
				}
			}
			UnityEngine.Debug.Log("Restored boolean");
		}
		return v;
	}

	public static ShopSave[] Restore(ShopSave[] v, int num)
	{
		// Here a null becomes an empty array, so the grow path fills every slot with a new
		// instance; for example, num 3 gives three new ShopSave objects.
		if (v == null)
		{
			v = new ShopSave[0];
		}
		if (v.Length < num)
		{
			ShopSave[] array = v;
			v = new ShopSave[num];
			for (int i = 0; i < num; i++)
			{
				v[i] = new ShopSave();
				if (i < array.Length)
				{
					v[i] = array[i];
				}
			}
			UnityEngine.Debug.Log("Restored ShopSave");
		}
		return v;
	}

	public static GameSave[] Restore(GameSave[] v, int num)
	{
		if (v == null)
		{
			v = new GameSave[0];
		}
		if (v.Length < num)
		{
			GameSave[] array = v;
			v = new GameSave[num];
			for (int i = 0; i < num; i++)
			{
				v[i] = new GameSave();
				if (i < array.Length)
				{
					v[i] = array[i];
				}
			}
			UnityEngine.Debug.Log("Restored GameSave");
		}
		return v;
	}

	public static Item[] Restore(Item[] v, int num)
	{
		if (v == null)
		{
			v = new Item[0];
		}
		if (v.Length < num)
		{
			Item[] array = v;
			v = new Item[num];
			for (int i = 0; i < num; i++)
			{
				v[i] = new Item();
				if (i < array.Length)
				{
					v[i] = array[i];
				}
			}
			UnityEngine.Debug.Log("Restored Item");
		}
		return v;
	}
}

/*
 * Serializable game state holding the states array, money, total time, food, room objects such as
 * lamps, posters and window, shop and event progress, saved games, loan, speed and revive
 * settings, and cat data; catName defaults to "Cat", and the coffee machine and spice flags start
 * false.
 */
using System;
using UnityEngine;

[Serializable]
public class GameData : System.Object
{
    public string name;
    public float[] states;
    public int action;
    public double allTime;
    public int money;
    public int cEat;
    public Item eat;
    public bool lamp;
    public int[] posters;
    public int[] figures;
    public bool pillowBack;
    public float[] pillowTimer;
    public bool windowOpen;
    public ShopSave[] shop;
    public int[] events;
    public int cEvent;
    public GameSave[] games;
    public int doorEvent;
    public int lastEventDay;
    public Loan loan;
    public bool autoMode;
    public float speedTime;
    public int nootrop;
    public int d;
    public bool cat;
    public String catName = "Cat";
    public int pcUpg;
    public int giftNum;
    public bool[] lampStat;
    public int revives;
    public bool infRevive;
    public bool coffeeMachine = false;
    public bool spice = false;
}

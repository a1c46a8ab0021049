/*
 * Picks a scripted event, shows it through Cont, and applies the effects of the player's answers.
 * Start either resumes a door or current event saved in Cont's data or, after a random delay,
 * filters events into cEvents and starts one at random. ChildEventStart calls answer handlers by
 * name through SendMessage. The handlers update the saved counters and call FullEnd, which records
 * the day so Start offers no new event until the day changes. Saved event numbers are one-based,
 * so 0 means none.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Event{
	public string name;
	public int nameNum;
}

[System.Serializable]
public class MainEvent:Event{
	public int num;
	public string text;
	public int textNum;
	public bool textNewLine;
	public Texture tex;
	public int windowSize;
	public bool backButton;
	public bool bigButton;
	public bool autoAnswer;
	public bool blockButton;
	public ChildEvent[] answer;

	virtual public void Start(){
		if(nameNum != 0)
			name = Localization.GetText(nameNum);
		Cont.use.helpText[0] = name;
		
		if(textNum != 0)
			text = Localization.GetText(textNum);
		
		// With textNewLine the text is a format string whose {0} becomes a line break, so
		// "Hi{0}there" shows on two lines.
		if(textNewLine)
			Cont.use.helpText[1] = string.Format(text, "\n");
		else
			Cont.use.helpText[1] = text;
		
		if(windowSize > 0)
			Cont.use.SetEventOption(windowSize, backButton);
		Cont.use.blockButton = blockButton;
		Cont.use.SetTex(tex);
		
		if(answer.Length > 0)
			if(!autoAnswer){
				Cont.use.SetOption(answer);
				Cont.use.bigOptionButton = bigButton;
			}
			else
				EventsCont.use.ChildEventStart(answer[0]);
	}
}

[System.Serializable]
public class MainEventWithConditions:MainEvent{
	/// <summary>
	/// Each entry is (event index, count, mode): mode 0 rejects the event when data.events[index]
	/// equals count, and mode 1 rejects it when it differs.
	/// </summary>
	public Vector3[] previousEventCheck;
	public int additionCondition;
	public int minMoney;
	public float minAllTime;
	/// <summary>
	/// Inclusive hour bounds, x earliest and y latest, each ignored when 0; (9, 18) allows hours 9
	/// through 18.
	/// </summary>
	public Vector2 timeLimit;
	public bool door;
	public bool loan;
}

[System.Serializable]
public class ChildEvent:Event{
	public Font font;
	public bool hide;
	public string message;
	public int messageNum;
	public int money;
	public int minusMoodPercent;
	public string answer;
	public int answerNum;
}

[System.Serializable]
public class Loan{
	public int num;
	public float t;
}

[System.Serializable]
public class LoanOption:Loan{
	public int money;
	public int win;
	public float coof;
}

[System.Serializable]
public class EventsCont:MonoBehaviour {
	[System.NonSerializedAttribute]
	public static EventsCont use;
	public MainEventWithConditions[] events;
	public LoanOption[] loans;
	public Cont c;
	private MainEventWithConditions[] cEvents = new MainEventWithConditions[15];
	private int cEvent;
	private bool[] eventCondition;
	private int endedEvent;

	public IEnumerator Start () {
		use = this;
		yield return new WaitForEndOfFrame();
		if(c == null)
			c = (Cont)GetComponent(typeof(Cont));
		// A pending door event is only restored into cEvents without Start, while a saved current
		// event is restarted if its number is in range.
		if(c.data.doorEvent != 0){
			cEvents = new MainEventWithConditions[1];
			cEvents[0] = events[c.data.doorEvent - 1];
		}
		else if(c.data.cEvent != 0){
			if(c.data.cEvent - 1 < events.Length && c.data.cEvent >= 1){
				cEvents = new MainEventWithConditions[1];
				cEvents[0] = events[c.data.cEvent - 1];
				cEvents[0].Start();
			}
		}
		else if(c.data.lastEventDay != TimeCont.use.time.DayOfYear && !c.player.dead){
			yield return new WaitForSeconds(Random.Range(3, 10));
			int limit = 0;
			// Indexed by additionCondition - 1, these are true when the window is closed, neither
			// eat flag is set, there is no spice, or no coffee machine.
			eventCondition = new bool[4];
			eventCondition[0] = !c.data.windowOpen;
			eventCondition[1] = (!c.data.eat.o && !c.data.eat.s);
			eventCondition[2] = !c.data.spice;
			eventCondition[3] = !c.data.coffeeMachine;
			for(var i = 0; i < events.Length && limit < cEvents.Length; i++)
				if(CheckEventCondition(events[i].previousEventCheck, events[i].additionCondition)){
					if(events[i].loan)
						endedEvent++;
					// Loan events are offered only while no loan is active, and every candidate
					// needs enough money and play time, fewer than 5 completions and an allowed
					// hour.
					if((events[i].loan && c.data.loan.num == 0) || !events[i].loan)
						if(c.data.money >= events[i].minMoney && c.data.allTime >= events[i].minAllTime && c.data.events[i] < 5)
							if(events[i].timeLimit.x == 0 || events[i].timeLimit.x <= TimeCont.use.time.Hour)
								if(events[i].timeLimit.y == 0 || events[i].timeLimit.y >= TimeCont.use.time.Hour){
									cEvents[limit] = events[i];
									cEvents[limit].num = i + 1;
									limit++;
								}
				}
			if(endedEvent == events.Length){
				for(var e = 0; e < events.Length; e++)
					if(events[e].additionCondition < 3)
						c.data.events[e] = 0;
				Debug.Log("Events Reset");
			}
			Debug.Log(limit);
			if(limit > 0 && !Logs.gameError){ 
				cEvent = Random.Range(0, limit);
				if(c.shop)
					c.player.Shop(false);
				StartCoroutine(c.ResetText(1));
				// Door events only save their number and show the knock text; others start now and
				// are saved so Start resumes them later.
				if(cEvents[cEvent].door){
					c.data.doorEvent = cEvents[cEvent].num;
					c.DoorKnockText();
				}
				else{
					cEvents[cEvent].Start();
					c.data.cEvent = cEvents[cEvent].num;
				}
			}
		}
	}

	/// <summary>
	/// For v = [(2, 1, 1)] the event passes only when data.events[2] is 1; with mode 0 it passes
	/// only when that value is not 1. Each rejection adds to endedEvent.
	/// </summary>
	public bool CheckEventCondition (Vector3[] v, int condition) {
		if(condition != 0 && !eventCondition[condition - 1]){
			endedEvent++;
			return false;
		}
		for(var c = 0; c < v.Length; c++)
			if((this.c.data.events[(int)v[c].x] == v[c].y && v[c].z == 0) || (this.c.data.events[(int)v[c].x] != v[c].y && v[c].z == 1)){
				endedEvent++;
				return false;
			}
		return true;
	}

	/// <summary>
	/// messageNum is the argument of the method named by message. A positive minusMoodPercent goes
	/// negated to PlusStateFromCurrent; a negative one goes to PlusStates as a positive amount.
	/// </summary>
	public void ChildEventStart (ChildEvent v) {
		if(v.message != string.Empty)
			SendMessage(v.message, v.messageNum);
		if(v.money != 0)
			c.Purchase(v.money);
		if(v.minusMoodPercent != 0)
			if(v.minusMoodPercent > 0)
				c.player.PlusStateFromCurrent(-v.minusMoodPercent, 2);
			else
				StartCoroutine(c.player.PlusStates(2, -v.minusMoodPercent));
		if(v.answer != string.Empty){
			c.helpText[1] = Localization.GetText(v.answerNum);
			c.SetOption(null);
		}
	}

	public void LoanYes (int v) {
		NeighborLoan(true, v);
	}

	public void LoanNo (int v) {
		NeighborLoan(false, v);
	}

	/// <summary>
	/// v is the zero-based event index, and Start stops offering the event once this counter
	/// reaches 5.
	/// </summary>
	public void EndEvent (int v) {
		c.data.events[v]++;
		Debug.Log("End event: " + cEvents[cEvent].name);
		FullEnd(events[v].door);
	}

	public void FullEnd (bool v) {
		c.blockButton = false;
		c.data.cEvent = 0;
		c.data.lastEventDay = TimeCont.use.time.DayOfYear;
		StartCoroutine(CloseDoor(v));
		StartCoroutine(c.Sync(0));
	}

	/// <summary>
	/// Accepting marks the event 1 and saves a one-based loan number, which keeps Start from
	/// offering loan events; refusing marks it 2. Both clear the door event.
	/// </summary>
	public void NeighborLoan (bool stat, int num) {
		c.data.doorEvent = 0;
		if(stat){
			if(num == 0)
				c.data.events[2] = 0;
			c.data.events[num] = 1;
			c.data.loan.num = num + 1;
			c.data.loan.t = loans[num].t;
		}
		else
			c.data.events[num] = 2;
		FullEnd(true);
	}

	public IEnumerator OpenWindow () {
		c.ResetText();
		yield return new WaitForEndOfFrame();
		Debug.Log("test", GameObject.Find("/Room/Window"));
		GameObject.Find("/Room/Window").SendMessage("Click", Vector3.zero);
		while(!c.data.windowOpen)
			yield return new WaitForEndOfFrame();
		c.helpText[0] = cEvents[cEvent].name;
		c.helpText[1] = Localization.GetText(149);
		EndEvent(3);
	}

	public IEnumerator CloseDoor (bool v) {
		c.blockButton = false;
		if(v){
			while(c.helpText[0] != string.Empty)
				yield return new WaitForEndOfFrame();
			c.door.Close();
		}
	}

	public void Spice () {
		// A counter of 5 meets the limit checked in Start, so this event is not offered again.
		c.data.events[6] = 5;
		c.data.spice = true;
		FullEnd(events[6].door);
	}

	public void CoffeeShop () {
		c.data.events[13] = 2;
		c.data.coffeeMachine = true;
		c.specialObjects[2].SetActive(true);
		FullEnd(events[13].door);
	}
	
	public void Candy () {
		StartCoroutine(c.player.PlusStates(1, 0));
		EndEvent(15);
	}
	
	public void RollGift () {
		c.data.eat.s = true;
		c.data.cEat = 2;
		c.eatBag.SetActive(true);
		EndEvent(8);
	}
}

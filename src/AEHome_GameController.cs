/*
 * Runs the home screen's feeding and evolution loop. It keeps a spendable balance (totalDNA),
 * progress toward the next form (nowDNA out of evolDNA) and the stage (nowMonster), stored under
 * "TotalDNA", "NowDNA" and "NowAlien". Each feed moves DNA_require from the balance into progress.
 * When progress reaches evolDNA, the stage rises, feeding stops and Player receives "Evolution".
 * AlienMove replies with "ActiveFeed" and "ShowDescriptionEvol" after its animation, which loads
 * the new stage's costs and reopens feeding.
 */
using UnityEngine;
using UnityEngine.UI;

public class AEHome_GameController : MonoBehaviour 
{
		public GameObject Diary;
		public GameObject DescriptionEvol;
		public Text DescriptionEvol_text;
		public Image Progress_fill;
		public Text DNA_Show;
		public Text DNA_require_text;
		public GameObject Player;
		public GameObject DNAFood_List;
		public GameObject DNA_feed;
		public GameObject DNA_feed_new;
		public AudioSource FeedDNA_sound;
		float nowDNA;
		float evolDNA;
		int totalDNA;
		int DNA_require;
		int nowMonster;
		bool isActiveFeed;
		/// <summary>
		/// Static, so it keeps counting across scene loads the instances that have run Awake.
		/// </summary>
		public static int count = 0;

		void Awake ()
		{
				count++;
		}

		// Use this for initialization
		void Start ()
		{
				SetInitial ();
		}
		
		// Update is called once per frame
		void Update ()
		{
				
		}

		void ShowDescriptionEvol ()
		{
				DescriptionEvol.SetActive (true);
				// The text below depends on the stage, from 0 to 14; any other stage keeps the
				// previous text.
				DescriptionEvol.SendMessage ("RunAnimationStart");

				if (nowMonster == 0) {
						DescriptionEvol_text.text = "I originally from of the spirit of rancor. Now I am still weak and might be disposed by ghost hunters at any time. I need more power.";
				} else if (nowMonster == 1) {
						DescriptionEvol_text.text = "After eat the spirit of the ghosts in this graveyard. It changes my body. Now I have big scary yellow eyes.";
				} else if (nowMonster == 2) {
			DescriptionEvol_text.text = "Now, my legs grew out. It made me be able to walk and stand on the ground. I do not need to fly like always.";
		}else if(nowMonster==3){
			DescriptionEvol_text.text = "Eating continually kept my spirit up and my body is bigger. Now I can fight against other shoddy ghost hunter.";
		}else if(nowMonster==4){
			DescriptionEvol_text.text = "Maybe it was because of the spirit of skeleton ghost that I have eaten. Now my body turned to the skeleton as well.";
		}else if(nowMonster==5){
			DescriptionEvol_text.text = "My body is now like a pumpkin spooky.  It helps me to hide in the pumpkin patch and can attack while nobody knows.";
		}else if(nowMonster==6){
			DescriptionEvol_text.text = "Now that I have the shroud of the mummy I have eaten on my body. It is untidy and annoying.";
		}else if(nowMonster==7){
			DescriptionEvol_text.text = "Spirit of the witch makes me be able to build up my body from the mummy I have eaten but it cannot be applicable now.";
		}else if(nowMonster==8){
			DescriptionEvol_text.text = "The new body I have built up is now applicable. It looks like the mummy outside but it actually is the zombie inside. Hahaha!!!";
		}else if(nowMonster==9){
			DescriptionEvol_text.text = "The body from the mummy was weak. Therefore I wear the armor and weapons of the headless knight ghost.";
		}else if(nowMonster==10){
			DescriptionEvol_text.text = "Now I am headless. That is why I cut the Frankenstein head as my new head. Sometimes I walk or run, the head fall off. It is really difficult.";
		}else if(nowMonster==11){
			DescriptionEvol_text.text = "After I ate the high spirit. My body developed rapidly. My body became like a strong werewolf.";
		}else if(nowMonster==12){
			DescriptionEvol_text.text = "Eh!!! Even I ate the high spirit, why this body was bound in this case. There must be something wrong.";
		}else if(nowMonster==13){
			DescriptionEvol_text.text = "My real body really is behind this gate. I need more spirit in order to get through this gate. Wait for me!!!";
		}else if(nowMonster==14){
			DescriptionEvol_text.text = "Finally, I came out. This is my real body full of spirits. It is the ultimate form which no ghost hunter who would be able to defeat me again.";
				}
		}

		void CloseDescriptionEvol ()
		{
				DescriptionEvol.SetActive (false);
		}

		void ShowDiary ()
		{
				Diary.SetActive (true);
				// Order matters: SetIndex loads the stored stage into the diary before SetDiary
				// renders it.
				Diary.SendMessage ("SetIndex");
				Diary.SendMessage ("SetDiary");
		}

		void DiaryNextPage ()
		{
				Diary.SendMessage ("NextPage");
		}

		void DiaryBackPage ()
		{
				Diary.SendMessage ("BackPage");
		}

		void CloseDiary ()
		{
				Diary.SetActive (false);
		}

		void OnApplicationPause (bool paused)
		{
				if (paused) {
						// Saves the pause time as a string under "MyDate"; SetInitial seeds the
						// same key when it is empty.
						PlayerPrefs.SetString ("MyDate", System.DateTime.Now.ToString ());
				}
		}

	void SetInitial ()
		{

		// GetInt returns 0 for a missing key, so only the first launch shows the description
		// before the flag is set.
		if(PlayerPrefs.GetInt("FirstPlay") == 0){
			ShowDescriptionEvol();
			PlayerPrefs.SetInt("FirstPlay",1);
		}
				
					if (PlayerPrefs.GetString ("MyDate") == string.Empty) {
							PlayerPrefs.SetString ("MyDate", System.DateTime.Now.ToString ());
					}
					
					nowDNA = PlayerPrefs.GetInt ("NowDNA");
					nowMonster = PlayerPrefs.GetInt ("NowAlien");
					// Must run before the division below, because evolDNA is 0 until it is set.
					SetAllDNAData ();
					Progress_fill.fillAmount = nowDNA / evolDNA;
					isActiveFeed = true;
		
					totalDNA = PlayerPrefs.GetInt ("TotalDNA");
					DNA_Show.text = totalDNA.ToString ();
			
		}

		/// <summary>
		/// Stage n needs evolDNA = 20 × (n + 1)² and costs DNA_require = n + 1 per feed, so it
		/// takes 20 × (n + 1) feeds. For stage 2 that is 180 / 3 = 60 feeds. A stage outside 0–13
		/// sets progress and target to 1, so the bar reads full, and sets the cost to 0.
		/// </summary>
		void SetAllDNAData ()
		{
				if (nowMonster == 0) {
						evolDNA = 20;
						DNA_require = 1;
				} else if (nowMonster == 1) {
						evolDNA = 80;
						DNA_require = 2;
				} else if (nowMonster == 2) {
						evolDNA = 180;
						DNA_require = 3;
				} else if (nowMonster == 3) {
						evolDNA = 320;
						DNA_require = 4;
				} else if (nowMonster == 4) {
						evolDNA = 500;
						DNA_require = 5;
				} else if (nowMonster == 5) {
						evolDNA = 720;
						DNA_require = 6;
				} else if (nowMonster == 6) {
						evolDNA = 980;
						DNA_require = 7;
				} else if (nowMonster == 7) {
						evolDNA = 1280;
						DNA_require = 8;
				} else if (nowMonster == 8) {
						evolDNA = 1620;
						DNA_require = 9;
				} else if (nowMonster == 9) {
						evolDNA = 2000;
						DNA_require = 10;
				} else if (nowMonster == 10) {
						evolDNA = 2420;
						DNA_require = 11;
			
				} else if (nowMonster == 11) {
						evolDNA = 2880;
						DNA_require = 12;
				} else if (nowMonster == 12) {
						evolDNA = 3380;
						DNA_require = 13;
				} else if (nowMonster == 13) {
						evolDNA = 3920;
						DNA_require = 14;
				} else {
						nowDNA = 1;
						evolDNA = 1;
						DNA_require = 0;
				}
		
				DNA_require_text.text = DNA_require.ToString ();
		}

		void FeedDNA_new ()
		{
				// Refuses while evolving, when the balance is short, at stage 14, or when 16 or
				// more foods are waiting.
				if (!isActiveFeed || totalDNA < DNA_require || PlayerPrefs.GetInt ("NowAlien") == 14 || DNAFood_List.GetComponent<DNAFood_List> ().Foods.Count > 15) {
						return;
				}

				FeedDNA_sound.Play();
				
				// Only the in-memory balance drops here; the stored "TotalDNA" is charged in
				// EatDNA when the food is eaten.
				totalDNA -= DNA_require;
				DNA_Show.text = totalDNA.ToString ();
				
				GameObject food = (GameObject)Instantiate (DNA_feed_new, DNA_feed_new.transform.position, DNA_feed_new.transform.rotation);
				// The food needs its player before its first Update, and the list points the pet
				// at the oldest food.
				food.SendMessage ("SetTarget", Player);
		DNAFood_List.SendMessage("AddFood",food);
		}
		/// <summary>
		/// Sent by a DNAFeed_new on contact; it charges storage and adds progress at the current
		/// DNA_require.
		/// </summary>
		void EatDNA ()
		{
						PlayerPrefs.SetInt ("TotalDNA", PlayerPrefs.GetInt ("TotalDNA") - DNA_require);
						nowDNA+=DNA_require ;
						PlayerPrefs.SetInt ("NowDNA", (int)nowDNA);
						Progress_fill.fillAmount = nowDNA / evolDNA;
			if(nowDNA>=evolDNA){
				// Uneaten foods are destroyed, and the balance is reloaded from storage, which
				// never paid for them, so their cost returns to the shown total.
				DNAFood_List.SendMessage("RemoveAllFood");
				totalDNA = PlayerPrefs.GetInt ("TotalDNA");
				DNA_Show.text = totalDNA.ToString ();
				
				PlayerPrefs.SetInt ("NowDNA", 0);
				isActiveFeed = false;
				nowMonster++;
				
				// 14 is the highest stage saved, and AlienMove ignores stages of 15 and above.
				if (nowMonster <= 14) {
					PlayerPrefs.SetInt ("NowAlien", nowMonster);
				}
				
				Player.SendMessage ("Evolution", nowMonster);
			}


		}
		/// <summary>
		/// Immediate feeding: the charge, the progress and the saves all happen here, and the
		/// DNAFeed only flies to the pet for show.
		/// </summary>
		void FeedDNA ()
		{
		
				if (!isActiveFeed || totalDNA < DNA_require || PlayerPrefs.GetInt ("NowAlien") == 14) {
						return;
				}
			FeedDNA_sound.Play();

				totalDNA -= DNA_require;
		PlayerPrefs.SetInt("TotalDNA",totalDNA);
				DNA_Show.text = totalDNA.ToString ();

				GameObject food = (GameObject)Instantiate (DNA_feed, DNA_feed.transform.position, DNA_feed.transform.rotation);
				food.SendMessage ("SetTarget", Player);

				nowDNA += DNA_require;
				PlayerPrefs.SetInt ("NowDNA", (int)nowDNA);
				Progress_fill.fillAmount = nowDNA / evolDNA;

				if (nowDNA >= evolDNA) {
						PlayerPrefs.SetInt ("NowDNA", 0);
						isActiveFeed = false;
						nowMonster++;
			
						if (nowMonster <= 14) {
								PlayerPrefs.SetInt ("NowAlien", nowMonster);
						}
			
						Player.SendMessage ("Evolution", nowMonster);
				}
		}

		void ActiveFeed ()
		{
				// Sent by AlienMove when evolution ends; progress restarts at 0 with the new
				// stage's costs.
				isActiveFeed = true;
				nowDNA = 0;
				SetAllDNAData ();
				Progress_fill.fillAmount = nowDNA / evolDNA;
		}
}

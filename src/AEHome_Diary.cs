/*
 * Shows one page per evolution stage of the pet and pages through alienImgs with wraparound. The
 * unlocked stage comes from the "NowAlien" PlayerPrefs key, which AEHome_GameController writes on
 * each evolution. Pages at or below that stage show the sprite and its story. Later pages show a
 * black silhouette and question marks. The controller opens the diary by sending SetIndex and then
 * SetDiary, and NextPage and BackPage re-render after each step.
 */
using UnityEngine;
using UnityEngine.UI;
public class AEHome_Diary : MonoBehaviour 
{
		public Sprite[] alienImgs;
		public Text TitleText;
		public Text Description;
		public Image Alien_img;
		/// <summary>
		/// Zero-based page index, so it matches both alienImgs and the stored stage number.
		/// </summary>
		private int nowAlien;

		// Use this for initialization
		void Start ()
		{
				
		}
		
		// Update is called once per frame
		void Update ()
		{
				
		}

		void SetIndex ()
		{
				// Opens on the highest unlocked stage; without this call the index keeps its
				// default of 0.
				nowAlien = PlayerPrefs.GetInt ("NowAlien");				
		}

		void SetDiary ()
		{
				// The title is one-based: index 0 reads LEVEL 1 and index 14 reads LEVEL 15.
				TitleText.text = "LEVEL " + (nowAlien + 1);

				// The stored stage is read again on every render, so a stage unlocked while the
				// diary is open shows in full.
				if (nowAlien <= PlayerPrefs.GetInt ("NowAlien")) {
						Alien_img.sprite = alienImgs [nowAlien];
						Alien_img.color = Vector4.one;
						if (nowAlien == 0) {
								Description.text = "I originally from of the spirit of rancor. Now I am still weak and might be disposed by ghost hunters at any time. I need more power.";
						} else if (nowAlien == 1) {
								Description.text = "After eat the spirit of the ghosts in this graveyard. It changes my body. Now I have big scary yellow eyes.";
						} else if (nowAlien == 2) {
								Description.text = "Now, my legs grew out. It made me be able to walk and stand on the ground. I do not need to fly like always.";
						} else if (nowAlien == 3) {
								Description.text = "Eating continually kept my spirit up and my body is bigger. Now I can fight against other shoddy ghost hunter.";
						} else if (nowAlien == 4) {
								Description.text = "Maybe it was because of the spirit of skeleton ghost that I have eaten. Now my body turned to the skeleton as well.";
						} else if (nowAlien == 5) {
								Description.text = "My body is now like a pumpkin spooky.  It helps me to hide in the pumpkin patch and can attack while nobody knows.";
						} else if (nowAlien == 6) {
								Description.text = "Now that I have the shroud of the mummy I have eaten on my body. It is untidy and annoying.";
						} else if (nowAlien == 7) {
								Description.text = "Spirit of the witch makes me be able to build up my body from the mummy I have eaten but it cannot be applicable now.";
						} else if (nowAlien == 8) {
								Description.text = "The new body I have built up is now applicable. It looks like the mummy outside but it actually is the zombie inside. Hahaha!!!";
						} else if (nowAlien == 9) {
								Description.text = "The body from the mummy was weak. Therefore I wear the armor and weapons of the headless knight ghost.";
						} else if (nowAlien == 10) {
								Description.text = "Now I am headless. That is why I cut the Frankenstein head as my new head. Sometimes I walk or run, the head fall off. It is really difficult.";
						} else if (nowAlien == 11) {
								Description.text = "After I ate the high spirit. My body developed rapidly. My body became like a strong werewolf.";
						} else if (nowAlien == 12) {
								Description.text = "Eh!!! Even I ate the high spirit, why this body was bound in this case. There must be something wrong.";
						} else if (nowAlien == 13) {
								Description.text = "My real body really is behind this gate. I need more spirit in order to get through this gate. Wait for me!!!";
						} else if (nowAlien == 14) {
								Description.text = "Finally, I came out. This is my real body full of spirits. It is the ultimate form which no ghost hunter who would be able to defeat me again.";
						}

				} else {
						Alien_img.sprite = alienImgs [nowAlien];
						// Opaque black turns the sprite into a silhouette, so a locked stage shows
						// its outline but not its look.
						Alien_img.color = new Vector4 (0, 0, 0, 1);
						Description.text = "????????????????????????????????????????????????????????????????????????";
				}

				
		}

		void NextPage ()
		{
				nowAlien++;

				// Wraps past the last page: with 15 sprites, 14 steps to 15, which is above 14, so
				// it becomes 0.
				if (nowAlien > alienImgs.Length - 1) {
						nowAlien = 0;
				}

				SetDiary ();
		}

		void BackPage ()
		{
				nowAlien--;
				
				// Wraps before the first page: 0 steps to -1 and becomes alienImgs.Length - 1.
				if (nowAlien < 0) {
						nowAlien = alienImgs.Length - 1;
				}
				
				SetDiary ();
		}

}

/*
 * Scores the visible outfit against a per-chapter list of item names and can put the figure back
 * into a default look. Start finds the grade UI, the monologue manager and the body layers by
 * path, so it must run before StartGrade or ResetMatch, which both use those references.
 * StartGrade counts the active items whose names appear in the chapter's array, turns that count
 * into 0 to 3 stars using chapter-specific thresholds, and hands the stars to the grade UI.
 * ResetMatch hides every item list, turns a fixed set of hair pieces back on and swaps the
 * underwear for pajamas.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;
using LitJson;

public class ManagerPlayer : MonoBehaviour {

	//player
	[HideInInspector] public GameObject pajamas;
	/// <summary>
	/// These body layers are filled by path in Start rather than in the inspector, and ResetMatch
	/// hides bra and briefs and shows pajamas.
	/// </summary>
	[HideInInspector] public GameObject bra;
	[HideInInspector] public GameObject briefs;
	[HideInInspector] public GameObject hand;

	/// <summary>
	/// Item lists come from the inspector, and each entry's GameObject name is the key matched
	/// against the chapter arrays. StartGrade reads each entry's activeSelf, and ResetMatch toggles
	/// it.
	/// </summary>
	public List<GameObject> bangList = new List<GameObject> ();
	/// <summary>
	/// The two hair lists are never scored in StartGrade; only ResetMatch touches them.
	/// </summary>
	public List<GameObject> hairBeforeList = new List<GameObject> ();
	public List<GameObject> hairBehindList = new List<GameObject> ();
	public List<GameObject> makeupList = new List<GameObject> ();
	public List<GameObject> coatList = new List<GameObject> ();
	public List<GameObject> shirtList = new List<GameObject> ();
	public List<GameObject> bottomsList = new List<GameObject> ();
	public List<GameObject> socksList = new List<GameObject> ();
	public List<GameObject> shoesList = new List<GameObject> ();
	public List<GameObject> hatList = new List<GameObject> ();
	public List<GameObject> necklaceList = new List<GameObject> ();
	public List<GameObject> handheldList = new List<GameObject> ();

	/// <summary>
	/// This is a field rather than a local, so it sums over every list inside one StartGrade call.
	/// It only returns to zero when a chapter branch below clears it, so for a chapter outside 1 to
	/// 9 the count carries into the next call.
	/// </summary>
	int starMatchCount;

	/// <summary>
	/// Each array holds the item names that earn one point for its chapter, and the array's number
	/// is the chapter number. The arrays differ in length (seven in starArray4, nine in
	/// starArray9), which caps the reachable count.
	/// </summary>
	string[] starArray1 = new string[]{"w10001_Bang","w10001_Bottoms","w10001_Coat","w10001_FaceWings","w10001_Handheld","w10001_Shirt",
		"w10001_Shoes","w10001_Socks"};
	string[] starArray2 = new string[]{"w10002_Bang","w10002_Bottoms","w10002_Coat","w10002_Hat","w10002_Handheld","w10002_Shirt",
		"w10002_Shoes","w10002_Socks"};
	string[] starArray3 = new string[]{"w10003_Shirt","w10003_Bottoms","w10003_Coat","w10003_Shoes","w10003_Socks","w10003_Bang",
		"w10003_Handheld","w10001_FaceWings"};
	string[] starArray4 = new string[]{"w10004_Bang","w10004_Bottoms","w10004_Handheld","w10004_Hat","w10004_Shirt","w10004_Shoes",
		"w10004_Socks"};

	string[] starArray5 = new string[]{"w10005_Bang","w10005_Bottoms","w10005_Handheld","w10005_Coat","w10005_Shirt","w10005_Shoes",
		"w10005_Socks","w10005_Hat"};
	string[] starArray6 = new string[]{"w10006_Bang","w10006_Bottoms","w10006_Coat","w10006_Hat","w10006_Shirt","w10006_Shoes",
		"w10006_Socks","w10006_Handheld"};
	string[] starArray7 = new string[]{"w10007_Bang","w10007_Bottoms","w10007_Coat","w10007_Handheld","w10007_Hat","w10007_Shirt",
		"w10007_Shoes","w10007_Socks"};
	string[] starArray8 = new string[]{"w10008_Bang","w10008_Bottoms","w10008_Coat","w10008_Hat","w10008_Shirt","w10008_Shoes",
		"w10008_Socks","w10008_Handheld"};
	string[] starArray9 = new string[]{"w10009_Bang","w10009_Bottoms","w10009_Coat","w10009_Hat","w10009_Shirt","w10009_Shoes",
		"w10009_Socks","w10009_Handheld","w10009_FaceWings"};


	/// <summary>
	/// FindChild returns null for a missing path, so a renamed child makes the chained GetComponent
	/// or gameObject access throw here.
	/// </summary>
	void Start () {

		controllerGrade = transform.parent.FindChild ("Ui004").GetComponent<ControllerGrade> ();
		hand = transform.FindChild ("ToyLayer_1/Ontology/Hand").gameObject;
		pajamas = transform.FindChild ("ToyLayer_1/Ontology/Pajamas").gameObject;
		bra = transform.FindChild ("ToyLayer_1/Ontology/Bra").gameObject;
		briefs = transform.FindChild ("ToyLayer_1/Ontology/Underwear").gameObject;

		managerMonologue = transform.parent.FindChild ("Ui002").GetComponent<ManagerMonologue> ();



	}

	ControllerGrade controllerGrade;
	ManagerMonologue managerMonologue;

	/// <summary>
	/// Call this only after Start. It reads selectedChapter twice, once to pick the names and once
	/// to pick the thresholds, so both steps grade the same chapter.
	/// </summary>
	public void StartGrade(){

		// This default also applies when selectedChapter is outside 1 to 9.
		string[] selectedArray = starArray1;

		if (managerMonologue.selectedChapter == 1) {
			selectedArray = starArray1;
		} else if (managerMonologue.selectedChapter == 2) {
			selectedArray = starArray2;
		} else if (managerMonologue.selectedChapter == 3) {
			selectedArray = starArray3;
		} else if (managerMonologue.selectedChapter == 4) {
			selectedArray = starArray4;
		} else if (managerMonologue.selectedChapter == 5) {
			selectedArray = starArray5;
		} else if (managerMonologue.selectedChapter == 6) {
			selectedArray = starArray6;
		} else if (managerMonologue.selectedChapter == 7) {
			selectedArray = starArray7;
		} else if (managerMonologue.selectedChapter == 8) {
			selectedArray = starArray8;
		} else if (managerMonologue.selectedChapter == 9) {
			selectedArray = starArray9;
		}

		//bang  
		for (int a = 0; a < bangList.Count; a++) {
			if (bangList [a].activeSelf == true) {
				for (int b = 0; b < selectedArray.Length; b++) {
					if (selectedArray [b] == bangList [a].name) {
						starMatchCount++;
					}
				}
			}
		}
		//Makeup  
		for (int c = 0; c < makeupList.Count; c++) {
			if (makeupList [c].activeSelf == true) {
				for (int b = 0; b < selectedArray.Length; b++) {
					if (selectedArray [b] == makeupList [c].name) {
						starMatchCount++;
					}
				}
			}
		}

		//coat  
		for (int d = 0; d < coatList.Count; d++) {
			if (coatList [d].activeSelf == true) {
				for (int b = 0; b < selectedArray.Length; b++) {
					if (selectedArray [b] == coatList [d].name) {
						starMatchCount++;
					}
				}
			}
		}
		//shirt  
		for (int e = 0; e < shirtList.Count; e++) {
			if (shirtList [e].activeSelf == true) {
				for (int b = 0; b < selectedArray.Length; b++) {
					if (selectedArray [b] == shirtList [e].name) {
						starMatchCount++;
					}
				}
			}
		}
		//Bottoms  
		for (int f = 0; f < bottomsList.Count; f++) {
			if (bottomsList [f].activeSelf == true) {
				for (int b = 0; b < selectedArray.Length; b++) {
					if (selectedArray [b] == bottomsList [f].name) {
						starMatchCount++;
					}
				}
			}
		}
		//socks  
		for (int g = 0; g < socksList.Count; g++) {
			if (socksList [g].activeSelf == true) {
				for (int b = 0; b < selectedArray.Length; b++) {
					if (selectedArray [b] == socksList [g].name) {
						starMatchCount++;
					}
				}
			}
		}
		//shoes  
		for (int h = 0; h < shoesList.Count; h++) {
			if (shoesList [h].activeSelf == true) {
				for (int b = 0; b < selectedArray.Length; b++) {
					if (selectedArray [b] == shoesList [h].name) {
						starMatchCount++;
					}
				}
			}
		}
		//hat  
		for (int i = 0; i < hatList.Count; i++) {
			if (hatList [i].activeSelf == true) {
				for (int b = 0; b < selectedArray.Length; b++) {
					if (selectedArray [b] == hatList [i].name) {
						starMatchCount++;
					}
				}
			}
		}
		//necklace  
		for (int j = 0; j < necklaceList.Count; j++) {
			if (necklaceList [j].activeSelf == true) {
				for (int b = 0; b < selectedArray.Length; b++) {
					if (selectedArray [b] == necklaceList [j].name) {
						starMatchCount++;
					}
				}
			}
		}
		//handheld  
		for (int k = 0; k < handheldList.Count; k++) {
			if (handheldList [k].activeSelf == true) {
				for (int b = 0; b < selectedArray.Length; b++) {
					if (selectedArray [b] == handheldList [k].name) {
						starMatchCount++;
					}
				}
			}
		}

		// The star count stays 0 if no chapter branch below matches.
		int starCount=0;

		// Chapter 1 maps 0 matches to 0 stars, 1 to 1 star, 2 or 3 to 2 stars and 4 or more to 3
		// stars, so the example count of 3 gives 2 stars. Each branch also clears starMatchCount
		// for the next call.
		if (managerMonologue.selectedChapter == 1) {
			if (starMatchCount < 1) {  //0
				starCount = 0;
				starMatchCount = 0;
			} else if (starMatchCount == 1) {
				starCount = 1;
				starMatchCount = 0;
			}else if (starMatchCount>=2 && starMatchCount <4) {
				starCount = 2;
				starMatchCount = 0;
			}else if (starMatchCount >=4 ) {
				starCount = 3;
				starMatchCount = 0;
			}
		}

		// Chapters 2, 3 and 4 use identical cut-offs: 0 or 1 match gives 0 stars, 2 gives 1 star,
		// 3 or 4 give 2 stars and 5 or more give 3 stars.
		if (managerMonologue.selectedChapter == 2) {
			if (starMatchCount < 2) {  //0
				starCount = 0;
				starMatchCount = 0;
			} else if (starMatchCount >=2 && starMatchCount <3) {
				starCount = 1;
				starMatchCount = 0;
			}else if (starMatchCount >=3 && starMatchCount <5) {
				starCount = 2;
				starMatchCount = 0;
			}else if (starMatchCount >=5 ) {
				starCount = 3;
				starMatchCount = 0;
			}
		}

		if (managerMonologue.selectedChapter == 3) {
			if (starMatchCount < 2) {  //0
				starCount = 0;
				starMatchCount = 0;
			} else if (starMatchCount >=2 && starMatchCount <3) {
				starCount = 1;
				starMatchCount = 0;
			}else if (starMatchCount >=3 && starMatchCount <5) {
				starCount = 2;
				starMatchCount = 0;
			}else if (starMatchCount >=5 ) {
				starCount = 3;
				starMatchCount = 0;
			}
		}

		if (managerMonologue.selectedChapter == 4) {
			if (starMatchCount < 2) {  //0
				starCount = 0;
				starMatchCount = 0;
			} else if (starMatchCount >=2 && starMatchCount <3) {
				starCount = 1;
				starMatchCount = 0;
			}else if (starMatchCount >=3 && starMatchCount <5) {
				starCount = 2;
				starMatchCount = 0;
			}else if (starMatchCount >=5 ) {
				starCount = 3;
				starMatchCount = 0;
			}
		}

		// Chapter 5 maps 0 to 2 matches to 0 stars, exactly 3 to 1 star, 4 or 5 to 2 stars and 6
		// or more to 3 stars.
		if (managerMonologue.selectedChapter == 5) {
			if (starMatchCount < 3) {  //0
				starCount = 0;
				starMatchCount = 0;
			} else if (starMatchCount ==3) {
				starCount = 1;
				starMatchCount = 0;
			}else if (starMatchCount >=4 && starMatchCount < 6) {
				starCount = 2;
				starMatchCount = 0;
			}else if (starMatchCount >=6 ) {
				starCount = 3;
				starMatchCount = 0;
			}
		}

		// Chapter 6 maps 0 to 2 matches to 0 stars, 3 or 4 to 1 star, 5 or 6 to 2 stars and 7 or
		// more to 3 stars.
		if (managerMonologue.selectedChapter == 6) {
			if (starMatchCount < 3) {  //0
				starCount = 0;
				starMatchCount = 0;
			} else if (starMatchCount >=3 && starMatchCount<5) {
				starCount = 1;
				starMatchCount = 0;
			}else if (starMatchCount >=5 && starMatchCount <7) {
				starCount = 2;
				starMatchCount = 0;
			}else if (starMatchCount >=7 ) {
				starCount = 3;
				starMatchCount = 0;
			}
		}

		// Chapter 7 needs 4 matches for 1 star, 5 or 6 for 2 stars and 7 or more for 3 stars.
		if (managerMonologue.selectedChapter == 7) {
			if (starMatchCount < 4) {  //0
				starCount = 0;
				starMatchCount = 0;
			} else if (starMatchCount >=4 && starMatchCount<5) {
				starCount = 1;
				starMatchCount = 0;
			}else if (starMatchCount >=5 && starMatchCount <7) {
				starCount = 2;
				starMatchCount = 0;
			}else if (starMatchCount >=7 ) {
				starCount = 3;
				starMatchCount = 0;
			}
		}

		// Chapter 8 needs 4 or 5 matches for 1 star, 6 or 7 for 2 stars and 8 or more for 3 stars,
		// and starArray8 holds eight names.
		if (managerMonologue.selectedChapter == 8) {
			if (starMatchCount < 4) {  //0
				starCount = 0;
				starMatchCount = 0;
			} else if (starMatchCount >=4 && starMatchCount<6) {
				starCount = 1;
				starMatchCount = 0;
			}else if (starMatchCount >=6 && starMatchCount <8) {
				starCount = 2;
				starMatchCount = 0;
			}else if (starMatchCount >=8 ) {
				starCount = 3;
				starMatchCount = 0;
			}
		}

		// Chapter 9 needs 5 or 6 matches for 1 star, 7 or 8 for 2 stars and 9 or more for 3 stars,
		// and starArray9 holds nine names.
		if (managerMonologue.selectedChapter == 9) {
			if (starMatchCount < 5) {  //0
				starCount = 0;
				starMatchCount = 0;
			} else if (starMatchCount >=5 && starMatchCount<7) {
				starCount = 1;
				starMatchCount = 0;
			}else if (starMatchCount >=7 && starMatchCount <9) {
				starCount = 2;
				starMatchCount = 0;
			}else if (starMatchCount >=9 ) {
				starCount = 3;
				starMatchCount = 0;
			}
		}



		// Expects a value from 0 to 3. That is the number of stars handed to the grade UI.
		controllerGrade.PlayStarAnim (starCount);
	}

	//fanhui choose
	public void ResetMatch(){
		// Every list is cleared first so that only the defaults switched on below remain visible,
		// whatever the player had equipped.
		for (int a = 0; a < bangList.Count; a++) {
			bangList [a].SetActive (false);
		}
		for (int b = 0; b < hairBeforeList.Count; b++) {
			hairBeforeList [b].SetActive (false);
		}
		for (int c = 0; c < hairBehindList.Count; c++) {
			hairBehindList [c].SetActive (false);
		}
		for (int d = 0; d < makeupList.Count; d++) {
			makeupList [d].SetActive (false);
		}
		for (int e = 0; e < coatList.Count; e++) {
			coatList [e].SetActive (false);
		}
		for (int f = 0; f < shirtList.Count; f++) {
			shirtList [f].SetActive (false);
		}
		for (int g = 0; g < bottomsList.Count; g++) {
			bottomsList [g].SetActive (false);
		}
		for (int h = 0; h < socksList.Count; h++) {
			socksList [h].SetActive (false);
		}
		for (int i = 0; i < shoesList.Count; i++) {
			shoesList [i].SetActive (false);
		}
		for (int j = 0; j < hatList.Count; j++) {
			hatList [j].SetActive (false);
		}
		for (int k = 0; k < necklaceList.Count; k++) {
			necklaceList [k].SetActive (false);
		}
		for (int l = 0; l < handheldList.Count; l++) {
			handheldList [l].SetActive (false);
		}

		// The defaults are chosen by exact name. If no entry has the name, that slot stays empty,
		// and if several entries share it, all of them are shown.
		for (int a = 0; a < bangList.Count; a++) {
			if(bangList [a].name=="w10008_Bang"){
				bangList [a].SetActive (true);
			}
		}
		for (int b = 0; b < hairBeforeList.Count; b++) {
			if(hairBeforeList [b].name=="w10008_HairBefore"){
				hairBeforeList [b].SetActive (true);
			}
		}
		for (int c = 0; c < hairBehindList.Count; c++) {
			if(hairBehindList [c].name=="w10008_HairBehind"){
				hairBehindList [c].SetActive (true);
			}
		}
		// Bra and briefs are hidden and pajamas shown, while hand is left as it was, since
		// ResetMatch never touches it.
		bra.SetActive (false);
		briefs.SetActive (false);
		pajamas.SetActive (true);
	}
		
}

/*
 * Builds the stage select grid from a prefab: twenty buttons in four rows of five. Each button is
 * named and skinned by its stage number, disabled when the database marks it locked, and given its
 * bolt count. Pressing Escape returns to the title scene.
 */
using UnityEngine;

public class StageUI : MonoBehaviour {
	public GameObject prefab_button_stage;
	public GameObject panel;
	public GameObject complete;
	public AudioSource button_se_1;
	private GameObject[] button_stage = new GameObject[20];
	private UIButton ui_button;
	Stage[] stage = new Stage[20];
	private DataBaseV2 mydb;

	// Use this for initialization
	void Start () {
		mydb = new DataBaseV2();
		// Restores normal time when this scene is reached with time stopped at scale 0.
		if(Time.timeScale == 0){
			Time.timeScale = 1;
		}
	
		for (int y = 0; y < 4; y++) {
			for (int x = 0; x < 5; x++) {

				button_stage[y*5 + x] = Instantiate (prefab_button_stage) as GameObject;
				//パーツやボタンの親（positionおかしくなる）
				button_stage[y*5 + x].transform.parent = panel.transform;
				//3Dだと親でposition変わるから指定してるけど２Dはそのまま
				button_stage[y*5 + x].transform.position = new Vector3(-0.9f + (y%2)*0.2f + x*0.4f, 0.7f - y*0.45f, 0);
				button_stage[y*5 + x].transform.localScale = new Vector3(1, 1, 1);
				button_stage[y*5 + x].name = (y*5 + x + 1).ToString();

				stage[y*5+x] = mydb.GetStage("id",(y*5 + x + 1).ToString());
				ui_button = button_stage[y*5+x].GetComponent<UIButton>();
				ui_button.normalSprite = "ui_select_" + (y*5+x+1).ToString();
				ui_button.hoverSprite = "ui_select_pushed_" + (y*5+x+1).ToString();
				ui_button.pressedSprite = "ui_select_pushed_" + (y*5+x+1).ToString();
				//ロックかかってるか
				if(stage[y*5 + x].Lock == 1) {
					ui_button.isEnabled = false;
				}
				else{
					ui_button.isEnabled = true;
				}
				//ボルト数描画
				button_stage[y*5+x].GetComponent<ButtonStage>().NejiNum(stage[y*5 + x].Bolt);
				}
			}
		}

	// Update is called once per frame
	void Update () {
		if(Input.GetKey(KeyCode.Escape))
		{
			PressButtonBack();
		}
	}

	public void PressButtonBack()
	{
		Application.LoadLevel("title");
	}
}

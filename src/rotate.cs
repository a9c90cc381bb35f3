/*
 * Runs a lawn-mowing screen: while a press is held, Update steers this object toward the pointer
 * and FixedUpdate stamps a mask prefab under the mower and records which of 47 grid cells the
 * mower is in. Each newly touched cell adds one to percent, and click_up opens the finish window
 * once percent reaches 47. Start picks the mask sprites from Initializer flags and may open the
 * rate window. The back, restart and share actions go through an ADS component on the "Reclama"
 * object. Take renders the main camera to a PNG file and leaves its path and share text in
 * Initializer.
 */
using UnityEngine;
using UnityEngine.UI;
using Firebase.Analytics;
using System.IO;

public class rotate : MonoBehaviour {
	/// <summary>
	/// Holds at least two AudioSource components: index 0 plays while idle and index 1 while
	/// pressed. Its RectTransform world position is what FixedUpdate and mark_cell read, not this
	/// component's transform.
	/// </summary>
	public GameObject lawnMover;
	public GameObject rate_wind;
	public GameObject finish_wind;
	AudioSource click;
	/// <summary>
	/// Set by click_down and cleared by click_up, or by Update when lawnMover drops below y -3.5.
	/// It gates both pointer steering and grass stamping.
	/// </summary>
	public bool access_rotate;
	/// <summary>
	/// Only ever set to true, so for the life of this component the finish window opens from
	/// click_up at most once.
	/// </summary>
	bool finish_on;
	/// <summary>
	/// Loaded on the first FixedUpdate step that stamps, then kept for later steps.
	/// </summary>
	GameObject prefab;
	/// <summary>
	/// Grows by one per cell newly moved into counted_cells, and click_up compares it with
	/// counted_cells.Length, which is 47.
	/// </summary>
	public int percent;
	/// <summary>
	/// mown_cells marks the cells the mower has touched, and counted_cells marks the cells already
	/// added to percent. Both must stay at 47 entries to match mark_cell.
	/// </summary>
	bool[] mown_cells = new bool[47];
	bool[] counted_cells = new bool[47];
	/// <summary>
	/// Used as the z of the screen point, giving ScreenToWorldPoint a depth to project at.
	/// </summary>
	public float distance = 10f;
	void LateUpdate(){
		// Escape closes an open rate window first. Only when no rate window is open does it act as
		// the back button, so one press never does both.
		if (Input.GetKeyDown (KeyCode.Escape)) {
			if (rate_wind.activeSelf) {
				click.Play ();
				rate_wind.SetActive (false);
			} else {
				OnBack ();
			}
		}
	}
	/// <summary>
	/// Relies on Start having assigned click, and on a "Reclama" object carrying both an
	/// AudioSource and an ADS component.
	/// </summary>
	public void OnBack(){
		click.Play ();
		FirebaseAnalytics.LogEvent("btn_back(Selection_Screen)");
		GameObject.Find ("Reclama").GetComponent<ADS> ().ShowBack ("Selection_Screen");
	}
	/// <summary>
	/// Starts a press: enables steering and stamping, swaps the mower sound from source 0 to source
	/// 1, shows image1_0 and gives the steam particles a black start colour and a 6-second
	/// lifetime.
	/// </summary>
	public void click_down() {
		access_rotate = true;
		lawnMover.GetComponents<AudioSource> () [0].enabled = false;
		lawnMover.GetComponents<AudioSource> () [1].enabled = true;
		GameObject.Find ("image1_0").GetComponent<SpriteRenderer> ().enabled = true;
		GameObject.Find ("SteamMobile").GetComponent<ParticleSystem> ().startColor = new Color (0, 0, 0, 255f);
		GameObject.Find ("SteamMobile").GetComponent<ParticleSystem> ().startLifetime = 6;
	}
	/// <summary>
	/// Ends a press and undoes each change click_down made, with sound back on source 0, image1_0
	/// hidden and the steam back to white with a 1-second lifetime.
	/// </summary>
	public void click_up() {
		access_rotate = false;
		lawnMover.GetComponents<AudioSource> () [0].enabled = true;
		lawnMover.GetComponents<AudioSource> () [1].enabled = false;

		transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z);
		GameObject.Find ("image1_0").GetComponent<SpriteRenderer> ().enabled = false;
		GameObject.Find ("SteamMobile").GetComponent<ParticleSystem> ().startColor = new Color (255f, 255f, 255f, 255f);
		GameObject.Find ("SteamMobile").GetComponent<ParticleSystem> ().startLifetime = 1;

		// The finish check runs only on release. For example, once the 47th distinct cell is
		// counted, percent is 47 and the next release opens finish_wind. After that, finish_on
		// keeps later releases from opening it again.
		if (percent >= counted_cells.Length && !finish_on) {
			finish_on = true;
			finish_wind.SetActive (true);
			// Clears both cell arrays. percent is left as it is.
			final ();
		}
	}
	// Use this for initialization
	void Start () {
		// The rate window appears only when the stored counter has passed 3 and rating is enabled.
		// For example, a counter of 4 opens it and saves 0 under "rate_counter", so the window
		// waits until the counter climbs past 3 again.
		if (Initializer.rate_counter > 3 && Initializer.rate_on) {
			Initializer.rate_counter = 0;
			PlayerPrefs.SetInt ("rate_counter" , Initializer.rate_counter);
			rate_wind.SetActive (true);
		}

		// The click sound is fetched here, so LateUpdate and OnBack must not run before Start.
		click = GameObject.Find ("Reclama").GetComponent<AudioSource> ();
		// Only the first true flag, in order 1 to 4, picks the sprites. If none is set, Mask and
		// Mask_2 keep whatever sprites the scene gave them.
		if (Initializer.choose_object_1) {
			GameObject.Find ("Mask").GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Sprites/gamescreen1_2");
			GameObject.Find ("Mask_2").GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Sprites/gamescreen1_1");
		} else if (Initializer.choose_object_2) {
			GameObject.Find ("Mask").GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Sprites/gamescreen2_2");
			GameObject.Find ("Mask_2").GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Sprites/gamescreen2_1");
		} else if (Initializer.choose_object_3) {
			GameObject.Find ("Mask").GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Sprites/gamescreen3_2");
			GameObject.Find ("Mask_2").GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Sprites/gamescreen3_1");
		} else if (Initializer.choose_object_4) {
			GameObject.Find ("Mask").GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Sprites/gamescreen4_2");
			GameObject.Find ("Mask_2").GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Sprites/gamescreen4_1");
		}
	}
	// Update is called once per frame
	void Update () {
		if (access_rotate) {
			// The mouse position is in pixels. Giving it z = distance turns it into a world point
			// at that depth before the x and y are used as a target.
			Vector3 vectorPosition = new Vector3 (Input.mousePosition.x, Input.mousePosition.y, distance);
			vectorPosition = Camera.main.ScreenToWorldPoint (vectorPosition);
			// Keeps its own z and moves at most 1 world unit per second. For example, a 0.02 s
			// frame moves it 0.02 units toward the pointer, however far away the pointer is.
			transform.position = Vector3.MoveTowards (transform.position, new Vector3 (vectorPosition.x, vectorPosition.y, transform.position.z), 1f * Time.deltaTime);
			// Vector2.Angle is unsigned, from 0 to 180, and the Vector3 difference loses its z
			// when passed as a Vector2. For example, a pointer straight to the left gives 0, and
			// one straight to the right gives 180.
			float angle = Vector2.Angle (Vector2.left, vectorPosition - transform.position);
			// The sign comes from whether the pointer is above the object. For example, with the
			// pointer straight above, the angle is 90 and the rotation is -90 degrees about z.
			transform.eulerAngles = new Vector3 (0f, 0f, transform.position.y < vectorPosition.y ? -angle : angle);
		}
		// Checked every frame, even with no press held. Clearing the flag here stops movement and
		// stamping, but the sounds and particles stay as click_down set them until click_up runs.
		if (lawnMover.GetComponent<RectTransform> ().position.y < -3.5f) {
			access_rotate = false;
		}

	}
	public void restart(){
		// Hands control to the ADS component with the screen name "Game_Screen". Nothing in this
		// component is reset here.
		GameObject.Find ("Reclama").GetComponent<ADS> ().Show ("Game_Screen");
	}
	/// <summary>
	/// Unlike Start, this opens the rate window without checking the counter or rate_on. It also
	/// resets and saves the counter.
	/// </summary>
	public void finish_rate(){
		Initializer.rate_counter = 0;
		PlayerPrefs.SetInt ("rate_counter" , Initializer.rate_counter);
		rate_wind.SetActive (true);
	}
	/// <summary>
	/// Runs at the fixed physics rate, so one stamp instance is added for every fixed step the
	/// press lasts. None of them are destroyed here.
	/// </summary>
	void FixedUpdate(){
		if (access_rotate) {
			if (prefab == null) {
				prefab = Resources.Load ("Prefab/fon_maska_1") as GameObject;
			}
			GameObject stamp = Instantiate (prefab);
			// Passing false for worldPositionStays makes the next line's values local to
			// Canvas/Mask.
			stamp.transform.SetParent (GameObject.Find ("Canvas/Mask").transform, false);
			// The mower's world x and y are written as local coordinates under Canvas/Mask, so the
			// stamp lands under the mower only if those two spaces line up.
			stamp.transform.localPosition = new Vector2(lawnMover.GetComponent<RectTransform>().position.x,lawnMover.GetComponent<RectTransform>().position.y);
			// Marks the current cell before the counting loop, so a cell entered in this step is
			// counted in the same step.
			mark_cell ();
			// Counts each cell only once. counted_cells remembers the cells already added to percent,
			// so passing over the same cell again adds nothing. When all 47 cells are counted,
			// percent is 47, which click_up treats as a finished lawn.
			for (int i = 0; i < mown_cells.Length; i++) {
				if (mown_cells [i] && !counted_cells [i]) {
					// Logs the flag before it is set, joined with the index, for example
					// "False12".
					Debug.Log (counted_cells [i]+i.ToString());
					counted_cells [i] = true;
					percent += 1;
				}
			}
		}
	}
	/// <summary>
	/// Maps lawnMover's world position to one grid cell with unit-sized bands: columns x &lt; -2,
	/// -2..-1, -1..0, 0..1, 1..2 and x &gt; 2, and rows y &gt; 4, 3..4 and so on down to y &lt; -2.
	/// The first matching test marks its cell and returns. All tests are strict, so a position
	/// exactly on a whole-number boundary matches no cell.
	/// </summary>
	void mark_cell(){
		// The top row, y > 4, has only five cells, 0 to 4. A position with x > 2 and y > 4 marks
		// nothing.
		if (lawnMover.GetComponent<RectTransform>().position.x < -2) {
			if (lawnMover.GetComponent<RectTransform>().position.y > 4) {
				mown_cells [0] = true;
				return;
			}
		}
		if (lawnMover.GetComponent<RectTransform>().position.x < -1) {
			if (lawnMover.GetComponent<RectTransform>().position.x > -2) {
				if (lawnMover.GetComponent<RectTransform>().position.y > 4) {
					mown_cells [1] = true;
					return;
				}
			}
		}
		if (lawnMover.GetComponent<RectTransform>().position.x < 0) {
			if (lawnMover.GetComponent<RectTransform>().position.x > -1) {
				if (lawnMover.GetComponent<RectTransform>().position.y > 4) {
					mown_cells [2] = true;
					return;
				}
			}
		}
		if (lawnMover.GetComponent<RectTransform>().position.x < 1) {
			if (lawnMover.GetComponent<RectTransform>().position.x > 0) {
				if (lawnMover.GetComponent<RectTransform>().position.y > 4) {
					mown_cells [3] = true;
					return;
				}
			}
		}
		if (lawnMover.GetComponent<RectTransform>().position.x < 2) {
			if (lawnMover.GetComponent<RectTransform>().position.x > 1) {
				if (lawnMover.GetComponent<RectTransform>().position.y > 4) {
					mown_cells [4] = true;
					return;
				}
			}
		}
		// The six bounded rows from y 3..4 down to y -2..-1 each have six cells, so the index is 5
		// + 6 × row + column. For example, (0.5, 2.5) is row 1 and column 3, giving 5 + 6 + 3 =
		// 14, and that matches the test that marks cell 14.
		if (lawnMover.GetComponent<RectTransform>().position.x < -2) {
			if (lawnMover.GetComponent<RectTransform>().position.y > 3) {
				if (lawnMover.GetComponent<RectTransform>().position.y < 4) {
					mown_cells [5] = true;
					return;
				}
			}
		}
		if (lawnMover.GetComponent<RectTransform>().position.x < -1) {
			if (lawnMover.GetComponent<RectTransform>().position.x > -2) {
				if (lawnMover.GetComponent<RectTransform>().position.y > 3) {
					if (lawnMover.GetComponent<RectTransform>().position.y < 4) {
						mown_cells [6] = true;
						return;
					}
				}
			}
		}
		if (lawnMover.GetComponent<RectTransform>().position.x < 0) {
			if (lawnMover.GetComponent<RectTransform>().position.x > -1) {
				if (lawnMover.GetComponent<RectTransform>().position.y > 3) {
					if (lawnMover.GetComponent<RectTransform>().position.y < 4) {
						mown_cells [7] = true;
						return;
					}
				}
			}
		}
		if (lawnMover.GetComponent<RectTransform>().position.x < 1) {
			if (lawnMover.GetComponent<RectTransform>().position.x > 0) {
				if (lawnMover.GetComponent<RectTransform>().position.y > 3) {
					if (lawnMover.GetComponent<RectTransform>().position.y < 4) {
						mown_cells [8] = true;
						return;
					}
				}
			}
		}
		if (lawnMover.GetComponent<RectTransform>().position.x < 2) {
			if (lawnMover.GetComponent<RectTransform>().position.x > 1) {
				if (lawnMover.GetComponent<RectTransform>().position.y > 3) {
					if (lawnMover.GetComponent<RectTransform>().position.y < 4) {
						mown_cells [9] = true;
						return;
					}
				}
			}
		}
		if (lawnMover.GetComponent<RectTransform>().position.x > 2) {
			if (lawnMover.GetComponent<RectTransform>().position.y > 3) {
				if (lawnMover.GetComponent<RectTransform>().position.y < 4) {
					mown_cells [10] = true;
					return;
				}
			}
		}
		if (lawnMover.GetComponent<RectTransform>().position.x < -2) {
			if (lawnMover.GetComponent<RectTransform>().position.y > 2) {
				if (lawnMover.GetComponent<RectTransform>().position.y < 3) {
					mown_cells [11] = true;
					return;
				}
			}
		}
		if (lawnMover.GetComponent<RectTransform>().position.x < -1) {
			if (lawnMover.GetComponent<RectTransform>().position.x > -2) {
				if (lawnMover.GetComponent<RectTransform>().position.y > 2) {
					if (lawnMover.GetComponent<RectTransform>().position.y < 3) {
						mown_cells [12] = true;
						return;
					}
				}
			}
		}
		if (lawnMover.GetComponent<RectTransform>().position.x < 0) {
			if (lawnMover.GetComponent<RectTransform>().position.x > -1) {
				if (lawnMover.GetComponent<RectTransform>().position.y > 2) {
					if (lawnMover.GetComponent<RectTransform>().position.y < 3) {
						mown_cells [13] = true;
						return;
					}
				}
			}
		}
		if (lawnMover.GetComponent<RectTransform>().position.x < 1) {
			if (lawnMover.GetComponent<RectTransform>().position.x > 0) {
				if (lawnMover.GetComponent<RectTransform>().position.y > 2) {
					if (lawnMover.GetComponent<RectTransform>().position.y < 3) {
						mown_cells [14] = true;
						return;
					}
				}
			}
		}
		if (lawnMover.GetComponent<RectTransform>().position.x < 2) {
			if (lawnMover.GetComponent<RectTransform>().position.x > 1) {
				if (lawnMover.GetComponent<RectTransform>().position.y > 2) {
					if (lawnMover.GetComponent<RectTransform>().position.y < 3) {
						mown_cells [15] = true;
						return;
					}
				}
			}
		}
		if (lawnMover.GetComponent<RectTransform>().position.x > 2) {
			if (lawnMover.GetComponent<RectTransform>().position.y > 2) {
				if (lawnMover.GetComponent<RectTransform>().position.y < 3) {
					mown_cells [16] = true;
					return;
				}
			}
		}
		if (lawnMover.GetComponent<RectTransform>().position.x < -2) {
			if (lawnMover.GetComponent<RectTransform>().position.y > 1) {
				if (lawnMover.GetComponent<RectTransform>().position.y < 2) {
					mown_cells [17] = true;
					return;
				}
			}
		}
		if (lawnMover.GetComponent<RectTransform>().position.x < -1) {
			if (lawnMover.GetComponent<RectTransform>().position.x > -2) {
				if (lawnMover.GetComponent<RectTransform>().position.y > 1) {
					if (lawnMover.GetComponent<RectTransform>().position.y < 2) {
						mown_cells [18] = true;
						return;
					}
				}
			}
		}
		if (lawnMover.GetComponent<RectTransform>().position.x < 0) {
			if (lawnMover.GetComponent<RectTransform>().position.x > -1) {
				if (lawnMover.GetComponent<RectTransform>().position.y > 1) {
					if (lawnMover.GetComponent<RectTransform>().position.y < 2) {
						mown_cells [19] = true;
						return;
					}
				}
			}
		}
		if (lawnMover.GetComponent<RectTransform>().position.x < 1) {
			if (lawnMover.GetComponent<RectTransform>().position.x > 0) {
				if (lawnMover.GetComponent<RectTransform>().position.y > 1) {
					if (lawnMover.GetComponent<RectTransform>().position.y < 2) {
						mown_cells [20] = true;
						return;
					}
				}
			}
		}
		if (lawnMover.GetComponent<RectTransform>().position.x < 2) {
			if (lawnMover.GetComponent<RectTransform>().position.x > 1) {
				if (lawnMover.GetComponent<RectTransform>().position.y > 1) {
					if (lawnMover.GetComponent<RectTransform>().position.y < 2) {
						mown_cells [21] = true;
						return;
					}
				}
			}
		}
		if (lawnMover.GetComponent<RectTransform>().position.x > 2) {
			if (lawnMover.GetComponent<RectTransform>().position.y > 1) {
				if (lawnMover.GetComponent<RectTransform>().position.y < 2) {
					mown_cells [22] = true;
					return;
				}
			}
		}
		if (lawnMover.GetComponent<RectTransform>().position.x < -2) {
			if (lawnMover.GetComponent<RectTransform>().position.y > 0) {
				if (lawnMover.GetComponent<RectTransform>().position.y < 1) {
					mown_cells [23] = true;
					return;
				}
			}
		}
		if (lawnMover.GetComponent<RectTransform>().position.x < -1) {
			if (lawnMover.GetComponent<RectTransform>().position.x > -2) {
				if (lawnMover.GetComponent<RectTransform>().position.y > 0) {
					if (lawnMover.GetComponent<RectTransform>().position.y < 1) {
						mown_cells [24] = true;
						return;
					}
				}
			}
		}
		if (lawnMover.GetComponent<RectTransform>().position.x < 0) {
			if (lawnMover.GetComponent<RectTransform>().position.x > -1) {
				if (lawnMover.GetComponent<RectTransform>().position.y > 0) {
					if (lawnMover.GetComponent<RectTransform>().position.y < 1) {
						mown_cells [25] = true;
						return;
					}
				}
			}
		}
		if (lawnMover.GetComponent<RectTransform>().position.x < 1) {
			if (lawnMover.GetComponent<RectTransform>().position.x > 0) {
				if (lawnMover.GetComponent<RectTransform>().position.y > 0) {
					if (lawnMover.GetComponent<RectTransform>().position.y < 1) {
						mown_cells [26] = true;
						return;
					}
				}
			}
		}
		if (lawnMover.GetComponent<RectTransform>().position.x < 2) {
			if (lawnMover.GetComponent<RectTransform>().position.x > 1) {
				if (lawnMover.GetComponent<RectTransform>().position.y > 0) {
					if (lawnMover.GetComponent<RectTransform>().position.y < 1) {
						mown_cells [27] = true;
						return;
					}
				}
			}
		}
		if (lawnMover.GetComponent<RectTransform>().position.x > 2) {
			if (lawnMover.GetComponent<RectTransform>().position.y > 0) {
				if (lawnMover.GetComponent<RectTransform>().position.y < 1) {
					mown_cells [28] = true;
					return;
				}
			}
		}
		if (lawnMover.GetComponent<RectTransform>().position.x < -2) {
			if (lawnMover.GetComponent<RectTransform>().position.y > -1) {
				if (lawnMover.GetComponent<RectTransform>().position.y < 0) {
					mown_cells [29] = true;
					return;
				}
			}
		}
		if (lawnMover.GetComponent<RectTransform>().position.x < -1) {
			if (lawnMover.GetComponent<RectTransform>().position.x > -2) {
				if (lawnMover.GetComponent<RectTransform>().position.y > -1) {
					if (lawnMover.GetComponent<RectTransform>().position.y < 0) {
						mown_cells [30] = true;
						return;
					}
				}
			}
		}
		if (lawnMover.GetComponent<RectTransform>().position.x < 0) {
			if (lawnMover.GetComponent<RectTransform>().position.x > -1) {
				if (lawnMover.GetComponent<RectTransform>().position.y > -1) {
					if (lawnMover.GetComponent<RectTransform>().position.y < 0) {
						mown_cells [31] = true;
						return;
					}
				}
			}
		}
		if (lawnMover.GetComponent<RectTransform>().position.x < 1) {
			if (lawnMover.GetComponent<RectTransform>().position.x > 0) {
				if (lawnMover.GetComponent<RectTransform>().position.y > -1) {
					if (lawnMover.GetComponent<RectTransform>().position.y < 0) {
						mown_cells [32] = true;
						return;
					}
				}
			}
		}
		if (lawnMover.GetComponent<RectTransform>().position.x < 2) {
			if (lawnMover.GetComponent<RectTransform>().position.x > 1) {
				if (lawnMover.GetComponent<RectTransform>().position.y > -1) {
					if (lawnMover.GetComponent<RectTransform>().position.y < 0) {
						mown_cells [33] = true;
						return;
					}
				}
			}
		}
		if (lawnMover.GetComponent<RectTransform>().position.x > 2) {
			if (lawnMover.GetComponent<RectTransform>().position.y > -1) {
				if (lawnMover.GetComponent<RectTransform>().position.y < 0) {
					mown_cells [34] = true;
					return;
				}
			}
		}
		if (lawnMover.GetComponent<RectTransform>().position.x < -2) {
			if (lawnMover.GetComponent<RectTransform>().position.y > -2) {
				if (lawnMover.GetComponent<RectTransform>().position.y < -1) {
					mown_cells [35] = true;
					return;
				}
			}
		}
		if (lawnMover.GetComponent<RectTransform>().position.x < -1) {
			if (lawnMover.GetComponent<RectTransform>().position.x > -2) {
				if (lawnMover.GetComponent<RectTransform>().position.y > -2) {
					if (lawnMover.GetComponent<RectTransform>().position.y < -1) {
						mown_cells [36] = true;
						return;
					}
				}
			}
		}
		if (lawnMover.GetComponent<RectTransform>().position.x < 0) {
			if (lawnMover.GetComponent<RectTransform>().position.x > -1) {
				if (lawnMover.GetComponent<RectTransform>().position.y > -2) {
					if (lawnMover.GetComponent<RectTransform>().position.y < -1) {
						mown_cells [37] = true;
						return;
					}
				}
			}
		}
		if (lawnMover.GetComponent<RectTransform>().position.x < 1) {
			if (lawnMover.GetComponent<RectTransform>().position.x > 0) {
				if (lawnMover.GetComponent<RectTransform>().position.y > -2) {
					if (lawnMover.GetComponent<RectTransform>().position.y < -1) {
						mown_cells [38] = true;
						return;
					}
				}
			}
		}
		if (lawnMover.GetComponent<RectTransform>().position.x < 2) {
			if (lawnMover.GetComponent<RectTransform>().position.x > 1) {
				if (lawnMover.GetComponent<RectTransform>().position.y > -2) {
					if (lawnMover.GetComponent<RectTransform>().position.y < -1) {
						mown_cells [39] = true;
						return;
					}
				}
			}
		}
		if (lawnMover.GetComponent<RectTransform>().position.x > 2) {
			if (lawnMover.GetComponent<RectTransform>().position.y > -2) {
				if (lawnMover.GetComponent<RectTransform>().position.y < -1) {
					mown_cells [40] = true;
					return;
				}
			}
		}
		// The bottom row, y < -2, holds cells 41 to 46 and has no lower bound. The outer columns
		// have no bound on x either.
		if (lawnMover.GetComponent<RectTransform>().position.x < -2) {
			if (lawnMover.GetComponent<RectTransform>().position.y < -2) {
				mown_cells [41] = true;
				return;
			}
		}

		if (lawnMover.GetComponent<RectTransform>().position.x < -1) {
			if (lawnMover.GetComponent<RectTransform>().position.x > -2) {
				if (lawnMover.GetComponent<RectTransform>().position.y < -2) {
					mown_cells [42] = true;
					return;
				}
			}
		}
		if (lawnMover.GetComponent<RectTransform>().position.x < 0) {
			if (lawnMover.GetComponent<RectTransform>().position.x > -1) {
				if (lawnMover.GetComponent<RectTransform>().position.y < -2) {
					mown_cells [43] = true;
					return;
				}
			}
		}
		if (lawnMover.GetComponent<RectTransform>().position.x < 1) {
			if (lawnMover.GetComponent<RectTransform>().position.x > 0) {
				if (lawnMover.GetComponent<RectTransform>().position.y < -2) {
					mown_cells [44] = true;
					return;
				}
			}
		}
		if (lawnMover.GetComponent<RectTransform>().position.x < 2) {
			if (lawnMover.GetComponent<RectTransform>().position.x > 1) {
				if (lawnMover.GetComponent<RectTransform>().position.y < -2) {
					mown_cells [45] = true;
					return;
				}
			}
		}
		// This is the last test, so there is no return after it.
		if (lawnMover.GetComponent<RectTransform>().position.x > 2) {
			if (lawnMover.GetComponent<RectTransform>().position.y < -2) {
				mown_cells [46] = true;
			}
		}
	}
	void final(){
		// Clears both the mown and the counted flags for all 47 cells. This lets cells be marked
		// and counted again, and neither percent nor finish_on is reset.
		for (int i = 0; i < mown_cells.Length; i++) {
			mown_cells [i] = false;
			counted_cells [i] = false;
		}
	}
	public void btn_share(){
		// The share button image and the finish window are hidden before Take renders the camera.
		// Their state at that moment decides what ends up in the saved image.
		GameObject.Find ("btn_share").GetComponent<Image> ().enabled = false;
		finish_wind.SetActive (false);
		Take("My lawn", Localizator.GetTextValue("text_share"));
		GameObject.Find ("Reclama").GetComponent<ADS> ().Show ("Share_Screen");
	}
	public void Take(string file, string text)
	{
		// The text and the cleared package name stay in Initializer for code that reads them
		// there.
		Initializer.textShare = text;
		Initializer.sendPackage = string.Empty;

		// Renders the main camera into a full-screen texture with a 24-bit depth buffer, because
		// ReadPixels reads from whichever RenderTexture is active.
		RenderTexture rt = new RenderTexture (Screen.width, Screen.height, 24);
		Camera.main.targetTexture = rt;
		Texture2D screenShot = new Texture2D (Screen.width, (int)(Screen.height * 0.8f), TextureFormat.RGB24, false);
		Camera.main.Render ();
		RenderTexture.active = rt;
		// Reads a band 80% of the screen height, starting Screen.height/6 pixels from the bottom.
		// For example, on a 1080x1920 screen it reads rows 320 to 1856 into a 1080x1536 texture.
		screenShot.ReadPixels (new Rect (0, Screen.height/6, Screen.width, Screen.height * 0.8f), 0, 0);

		// Points the camera back at the screen and clears the active target before the temporary
		// RenderTexture is destroyed.
		Camera.main.targetTexture = null;
		RenderTexture.active = null;
		GameObject.Destroy (rt);
		byte[] bytes = screenShot.EncodeToPNG ();
		GameObject.Destroy (screenShot);
		// The path is the persistent data folder joined with the given name as it is.
		// WriteAllBytes replaces any earlier file there, and the path stays in
		// Initializer.fileName.
		Initializer.fileName = Application.persistentDataPath + "/" + file;
		File.WriteAllBytes (Initializer.fileName, bytes);
	}
}

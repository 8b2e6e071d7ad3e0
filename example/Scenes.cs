using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host's part of each scene: the objects that the scripts look up, with the components, tags
/// and Inspector values they assume. Sizes come from each object's scale; nothing carries art.
/// </summary>
public static class Scenes
{
	//ticks player_controls.isGameplayEditMode, as the Inspector would
	public static bool EditMode;

	//the level layout: the ship flies straight up x=0 through the coins, the slider and the portal
	public const float PortalY=60f;
	static readonly float[] coinHeights={6f, 10f, 14f, 18f, 22f};

	public static void Build(string sceneName)
	{
		if (sceneName=="start")
		{
			BuildStart();
		}
		else if (sceneName=="intro")
		{
			BuildCrawl<opening_text_controls, opening_text_reference_controls>("opening-text").AddComponent<start_menu_cam_controls>();
		}
		else if (sceneName=="outro")
		{
			BuildCrawl<closing_text_controls, closing_text_reference_controls>("closing-text").AddComponent<outro_cam_controls>();
		}
		else
		{
			BuildLevel();
		}
	}

	static void BuildStart()
	{
		MainCamera("Main Camera", 0f);

		Sprite[] colors={new Sprite{name="color1"}, new Sprite{name="color2"}, new Sprite{name="color3"}, new Sprite{name="color4"}};
		Title("game_title", 2f, 8, true, colors);
		Title("credit", -2f, 6, false, colors);

		GameObject menu=Make("start-menu", 0f, 0f);
		menu.AddComponent<start_menu_controls>();
		foreach (string option in new[] {"start-game-full-text", "start-game-limited-text", "load-saved-game-text", "view-controls-text", "view-credits-text"})
		{
			MakeText(option, menu.transform, 1, true);
		}
		foreach (string panel in new[] {"controls-text", "credits-text", "save-slots-text"})
		{
			MakeText(panel, menu.transform, 24, true);
		}

		Make("start_scene", 0f, 0f).AddComponent<start_scene_controls>();
		Make("menu_item_sound_effect", 0f, 0f).AddComponent<AudioSource>();

		GameObject areaLight=Make("area_light", 0f, 0f);
		areaLight.AddComponent<Light>().color=new Color(0.9f, 0.55f, 0.7f);
		areaLight.AddComponent<area_light_controls>().changeR=true;
	}

	static void Title(string name, float y, int numOfBlocks, bool isGameTitle, Sprite[] colors)
	{
		GameObject title=Make(name, 0f, y);
		title_controls controls=title.AddComponent<title_controls>();
		controls.isGameTitle=isGameTitle;
		controls.color1=colors[0];
		controls.color2=colors[1];
		controls.color3=colors[2];
		controls.color4=colors[3];
		for (int i=0;i<numOfBlocks;i++)
		{
			Visible(Make(name+"_block", i-(numOfBlocks-1)/2f, y, title.transform));
		}
	}

	/// <summary>
	/// A crawl: the text starts below the view with its zoom marker above its scroll marker, so the
	/// zoom starts just before the scroll stops. Returns the main camera for its zoom script.
	/// </summary>
	static GameObject BuildCrawl<TText, TMarker>(string textName) where TText : MonoBehaviour, new() where TMarker : MonoBehaviour, new()
	{
		GameObject cam=MainCamera("Main Camera", 0f);
		GameObject text=MakeText(textName, null, 24, false).gameObject;
		text.transform.position=new Vector3(0f, -40f, 0f);
		text.AddComponent<TText>();
		Marker<TMarker>("zoom_marker", text.transform, 2f, true);
		Marker<TMarker>("scroll_marker", text.transform, 0f, false);
		return cam;
	}

	static void Marker<TMarker>(string name, Transform text, float offset, bool isZoom) where TMarker : MonoBehaviour, new()
	{
		GameObject marker=Visible(Make(name, 0f, text.position.y+offset, text));
		TMarker controls=marker.AddComponent<TMarker>();
		if (controls is opening_text_reference_controls opening)
		{
			opening.isZoomReference=isZoom;
			opening.isScrollReference=!isZoom;
		}
		else if (controls is closing_text_reference_controls closing)
		{
			closing.isZoomReference=isZoom;
			closing.isScrollReference=!isZoom;
		}
	}

	static void BuildLevel()
	{
		//CAMERA: the ship sits at 17% of the view's height
		MainCamera("camera", 3.3f).AddComponent<camera_controls>();

		//SHIP
		GameObject ship=Make("player_pivot_point", 0f, 0f);
		ship.tag="Player";
		ship.AddComponent<player_controls>().isGameplayEditMode=EditMode;
		ship.AddComponent<PolygonCollider2D>();
		ship.AddComponent<AudioSource>();
		Visible(Make("player_animations", 0f, 0f, ship.transform));
		//gunners and launchers sit ahead and outside the ship's box, so leaving shots never touch it
		Make("left_gunner", -0.25f, 0.6f, ship.transform);
		Make("right_gunner", 0.25f, 0.6f, ship.transform);
		Make("left_missile_launcher", -0.65f, 0.3f, ship.transform);
		Make("right_missile_launcher", 0.65f, 0.3f, ship.transform);
		Light pointLight=Make("player_point_light", 0f, 0f, ship.transform).AddComponent<Light>();
		pointLight.color=new Color(0.4f, 0.8f, 1f);
		pointLight.intensity=2f;
		Make("player_particles", 0f, 0f).AddComponent<ParticleSystem>();

		//WALLS to the left and right, grid edges beyond them, and a pillar for the falcon's corridor
		for (float y=-8f;y<=PortalY+16f;y+=8f)
		{
			Solid(Make("wall", -10f, y, null, 1f, 8f), "Wall");
			Solid(Make("wall", 10f, y, null, 1f, 8f), "Wall");
			Visible(Make("grid_edge", -13f, y)).AddComponent<grid_edge_detection_controls>();
			Visible(Make("grid_edge", 13f, y)).AddComponent<grid_edge_detection_controls>();
		}
		Solid(Make("pillar", 4.5f, 18f, null, 0.5f, 3f), "Wall");

		//COINS on the ship's straight path
		foreach (float y in coinHeights)
		{
			GameObject coin=Visible(Make("assassin_coin", 0f, y));
			coin.tag="Achievement";
			coin.AddComponent<BoxCollider2D>().isTrigger=true;
			coin.AddComponent<ParticleSystem>();
			coin.AddComponent<AudioSource>();
			coin.AddComponent<achievement_controls>();
		}

		//ENEMIES: a slider on the path to shoot, the others beside it
		Enemy("enemy_slider", 0f, 32f).AddComponent<slider_controls>();
		pinky_controls pinky=Enemy("enemy_pinky", -6f, 12f).AddComponent<pinky_controls>();
		pinky.zigZagRightPathMode=true;
		pinky.unitsToMoveRight=2f;
		pinky.unitsToMoveDown=1f;
		pinky.unitsToMoveRightB=1f;
		pinky.unitsToMoveLeft=1f;
		GameObject falcon=Enemy("enemy_falcon", 7f, 18f);
		falcon.AddComponent<falcon_controls>();
		SideTrigger<top_side_trigger_controls>("top_side_trigger", falcon, 0f, 0.7f, 0.6f, 0.2f);
		SideTrigger<bottom_side_trigger_controls>("bottom_side_trigger", falcon, 0f, -0.7f, 0.6f, 0.2f);
		SideTrigger<left_side_trigger_controls>("left_side_trigger", falcon, -0.7f, 0f, 0.2f, 0.6f);
		SideTrigger<right_side_trigger_controls>("right_side_trigger", falcon, 0.7f, 0f, 0.2f, 0.6f);
		beat_cop_controls beatCop=Enemy("enemy_beat_cop", -7f, 26f).AddComponent<beat_cop_controls>();
		beatCop.clockwisePathMode=true;
		beatCop.moveRight=true;
		beatCop.unitsToMoveRight=2f;
		beatCop.unitsToMoveDown=2f;
		//enemy_controls flies down by itself from high above; untagged, so touching it kills the ship
		Solid(Visible(Make("enemy_drone", 2.5f, 100f)), "Untagged").AddComponent<enemy_controls>();
		Make("enemy_projectiles_pool", 0f, 0f).AddComponent<enemy_projectiles_pool_controls>();
		Make("die_enemy_sound_effect", 0f, 0f).AddComponent<AudioSource>();

		//EXIT PORTAL at the top
		GameObject portal=Solid(Visible(Make("exit_portal", 0f, PortalY, null, 2f, 2f)), "Untagged");
		portal.GetComponent<Collider2D>().isTrigger=true;
		portal.AddComponent<AudioSource>();
		portal.AddComponent<exit_portal_controls>();
		Make("portal_emitter", 0f, PortalY, portal.transform).AddComponent<ParticleSystem>();

		//STARS
		stars_controls stars=Make("stars", 0f, 0f).AddComponent<stars_controls>();
		stars.bgTile=Visible(EngineHost.Prefab("star_tile"));
		stars.enablePlayerProgressOptimization=true;
		stars.bgTileUpdatesEnabled=true;

		//PROJECTILES
		player_projectiles_pool_controls pool=Make("player_projectiles_pool", 0f, 0f).AddComponent<player_projectiles_pool_controls>();
		pool.bullet=Projectile<bullet_controls>("bullet", 0.15f, 0.4f);
		pool.missile=Projectile<missile_controls>("missile", 0.2f, 0.5f);

		//LAYERS
		Layer<background_parallax_controls>("background_1", 0f, "BgSection1");
		Layer<background_parallax_controls>("background_2", 40f, "BgSection2");
		Layer<midground_parallax_controls>("midground_1", 0f, "MgSection1");
		Layer<midground_parallax_controls>("midground_2", 40f, "MgSection2");
		Layer<space_rocks_controls>("space_rocks", 20f, "Untagged");

		//GAMEPLAY UI
		MakeText("start_text", Make("start", 0f, 0f).transform, 14, false);
		MakeText("title_text", null, 14, true);
		MakeText("gameplay_score_text", Make("gameplay_score", 0f, 0f).transform, 14, false);
		for (int i=1;i<=3;i++)
		{
			MakeText("floating_points_"+i+"_text", Make("floating_points_"+i, 0f, 0f).transform, 14, false);
		}
		MakeText("restart_help_text", Make("restart_help", 0f, 0f).transform, 14, true);
		Visible(Make("pause_menu", 0f, 0f));

		//SCORE SCREEN, SAVE MENU AND NEON BARS
		GameObject scoreScene=Make("score_scene", 0f, -30f);
		scoreScene.AddComponent<score_controls>();
		scoreScene.AddComponent<AudioSource>();
		foreach (string label in new[] {"score_title_text", "combo_points_title_text", "efficiency_bonus_title_text", "clean_sweep_bonus_title_text", "golden_assassin_bonus_title_text", "total_score_title_text", "assassin_status_title_text"})
		{
			MakeText(label, scoreScene.transform, 14, false);
		}
		GameObject saveMenu=Make("save-menu", 0f, -30f);
		saveMenu.AddComponent<save_menu_controls>();
		foreach (string label in new[] {"instructions-text", "slot-a-text", "slot-b-text", "slot-c-text", "tip-text"})
		{
			MakeText(label, saveMenu.transform, 14, true);
		}
		neon_bar_fx_controls neonBars=Make("neon_bar_effects", 0f, 0f).AddComponent<neon_bar_fx_controls>();
		Transform[] bars=new Transform[15];
		for (int i=0;i<bars.Length;i++)
		{
			bars[i]=Visible(EngineHost.Prefab("neon_bar_"+(i+1))).transform;
		}
		neonBars.VerticalBarChoice_1=bars[0];
		neonBars.VerticalBarChoice_2=bars[1];
		neonBars.VerticalBarChoice_3=bars[2];
		neonBars.VerticalBarChoice_4=bars[3];
		neonBars.VerticalBarChoice_5=bars[4];
		neonBars.VerticalBarChoice_6=bars[5];
		neonBars.VerticalBarChoice_7=bars[6];
		neonBars.VerticalBarChoice_8=bars[7];
		neonBars.VerticalBarChoice_9=bars[8];
		neonBars.VerticalBarChoice_10=bars[9];
		neonBars.VerticalBarChoice_11=bars[10];
		neonBars.VerticalBarChoice_12=bars[11];
		neonBars.VerticalBarChoice_13=bars[12];
		neonBars.VerticalBarChoice_14=bars[13];
		neonBars.VerticalBarChoice_15=bars[14];

		//SOUND
		AudioSource levelTrack=Make("level_track", 0f, 0f).AddComponent<AudioSource>();
		levelTrack.volume=0.9f;
		levelTrack.Play();
		Make("score_scene_track", 0f, 0f).AddComponent<AudioSource>();
		Make("pause_sound_effect", 0f, 0f).AddComponent<AudioSource>();
		Make("die_player_sound_effect", 0f, 0f).AddComponent<AudioSource>();
	}

	static GameObject MainCamera(string name, float y)
	{
		GameObject cam=Make(name, 0f, y);
		cam.transform.position=new Vector3(0f, y, -10f);
		cam.tag="MainCamera";
		cam.AddComponent<Camera>().orthographicSize=5f;
		return cam;
	}

	static void Layer<T>(string name, float y, string tag) where T : MonoBehaviour, new()
	{
		GameObject layer=Make(name, 0f, y);
		layer.tag=tag;
		layer.AddComponent<T>();
	}

	static GameObject Enemy(string name, float x, float y)
	{
		GameObject enemy=Solid(Visible(Make(name, x, y)), "Enemy");
		enemy.AddComponent<Rigidbody2D>();
		enemy.AddComponent<ParticleSystem>();
		return enemy;
	}

	static void SideTrigger<T>(string name, GameObject falcon, float x, float y, float width, float height) where T : MonoBehaviour, new()
	{
		GameObject trigger=Make(name, falcon.transform.position.x+x, falcon.transform.position.y+y, falcon.transform, width, height);
		trigger.AddComponent<BoxCollider2D>().isTrigger=true;
		trigger.AddComponent<T>();
	}

	static GameObject Projectile<T>(string name, float width, float height) where T : MonoBehaviour, new()
	{
		GameObject projectile=Visible(EngineHost.Prefab(name));
		projectile.tag="Projectile";
		projectile.transform.localScale=new Vector3(width, height, 1f);
		projectile.AddComponent<BoxCollider2D>();
		projectile.AddComponent<Animator>();
		projectile.AddComponent<T>();
		return projectile;
	}

	static GameObject Solid(GameObject go, string tag)
	{
		go.tag=tag;
		go.AddComponent<PolygonCollider2D>();
		return go;
	}

	static GameObject Visible(GameObject go)
	{
		go.AddComponent<SpriteRenderer>();
		return go;
	}

	static Text MakeText(string name, Transform parent, int fontSize, bool withShadow)
	{
		GameObject go=new GameObject(name);
		go.AddComponent<RectTransform>();
		go.transform.parent=parent;
		Text text=go.AddComponent<Text>();
		text.fontSize=fontSize;
		if (withShadow)
		{
			go.AddComponent<Shadow>();
		}
		return text;
	}

	static GameObject Make(string name, float x, float y, Transform parent=null, float width=1f, float height=1f)
	{
		GameObject go=new GameObject(name);
		go.transform.position=new Vector3(x, y, 0f);
		go.transform.localScale=new Vector3(width, height, 1f);
		go.transform.parent=parent;
		return go;
	}
}

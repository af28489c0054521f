// The game's scene, created in code as the Unity scene would hold it: every object that the
// scripts use, with its components and the public fields that they read. The art is not here:
// every texture is a blank placeholder named for what it shows.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using PlayFab;
using MailList;

public static class Scene {

	/// <summary>
	/// These are white at half alpha, a warm hover tint and a brighter highlight. Tint prints every
	/// colour but opaque white, so a Text or RawImage painted in one of these shows its colour in
	/// Look's output.
	/// </summary>
	static readonly Color faded = new Color( 1, 1, 1, 0.5f );
	static readonly Color hover = new Color( 1, 0.8f, 0.4f );
	static readonly Color highlight = new Color( 1, 0.8f, 0.2f );

	/// <summary>
	/// Empties the world and the services' stand-ins, then creates the scene. GameController
	/// comes first, so it starts first.
	/// </summary>
	public static void Build() {
		World.Reset( );
		PlayFabClientAPI.Reset( );
		MailListServer.Register( );

		GameController game = Make( "Game" ).AddComponent<GameController>( );
		game.buildStage = "Beta";
		game.buildVersion = 1.2f;
		game.uiCam = Make( "Camera" ).AddComponent<Camera>( );
		// Shade is a root screen like the others. Screen<T> gives it the CanvasGroup that
		// ScreenController.Start sets to alpha 0, so Look prints nothing under it until it is
		// faded in.
		game.shadeScreen = Screen<ScreenController>( "Shade", null );

		// Title screen with the login and register forms
		game.titleScreen = Screen<ScreenController>( "TitleScreen", null );
		Transform title = game.titleScreen.transform;
		// The version label starts empty, and Look skips a Text with empty text, so it is printed
		// only once its text is set.
		game.version = Label( "Version", title );
		Image( "Logo", title, "Logo" ).gameObject.AddComponent<AutoRotate>( );
		// Both forms are screens nested in the title screen, each with its own CanvasGroup. Send
		// checks every group from the target upward, so a form field takes input only while both
		// the title screen and that form are shown.
		game.loginForm = Form( "LoginForm", title, false );
		game.registerForm = Form( "RegisterForm", title, true );

		Analytics( );
		game.playerScreen = PlayerScreen( );
		game.gameScreen = GameScreen( );
		game.gameOverScreen = GameOverScreen( );
		Make( "PlayFab" ).AddComponent<PlayFabManager>( ).titleId = "GAME";
		Make( "MailChimp" ).AddComponent<MailChimpManager>( );

		Particles( );
		Lines( );
		EventPopup popup = Make( "EventPopup" ).AddComponent<EventPopup>( );
		popup.txt = Label( "Text", popup.transform );
		popup.icon = Image( "Icon", popup.transform, "" );
		popup.audioSrc = popup.gameObject.AddComponent<AudioSource>( );
		popup.particles = Fx( "Particles", popup.transform );
		popup.visibleScale = Vector3.one;
		popup.visibleRot = new Vector3( 0, 0, -5 );

		Light light = Make( "Torch" ).AddComponent<Light>( );
		Flicker flicker = light.gameObject.AddComponent<Flicker>( );
		flicker.isFlickering = true;
		flicker.interval = 0.5f;
		flicker.minIntensity = 0.6f;
		flicker.maxIntensity = 1.4f;
		Make( "Intro" ).AddComponent<Intro>( );
	}

	static void Analytics() {
		GameObject go = Make( "Analytics" );
		AnalyticsController a = go.AddComponent<AnalyticsController>( );
		a.ga = go.AddComponent<GoogleAnalyticsV4>( );
		a.isEnabled = true;
	}

	/// <summary>
	/// With register set, an Email field is added between Username and Password; the login form's
	/// email stays unset, and its Login never reads it. Send walks up from the button, e.g.
	/// TitleScreen/LoginForm/LoginButton, and reaches LoginForm's Login or Register unless a
	/// component lower down has a method of that name.
	/// </summary>
	static LoginForm Form(string name, Transform parent, bool register) {
		LoginForm form = Screen<LoginForm>( name, parent );
		form.username = Input( "Username", form.transform );
		if( register ) {
			form.email = Input( "Email", form.transform );
		}
		form.password = Input( "Password", form.transform );
		// The button's caption is a child Text named Text, so Look prints it as, e.g.,
		// TitleScreen/LoginForm/LoginButton/Text: "Login".
		Button<LargeButton>( register ? "RegisterButton" : "LoginButton", form.transform, register ? "Register" : "Login" );
		return form;
	}

	static ScreenController PlayerScreen() {
		ScreenController screen = Screen<ScreenController>( "PlayerScreen", null );
		Transform t = screen.transform;
		// PlayerController sits on the screen object itself, so a send to any object under
		// PlayerScreen can reach its methods through the parent walk.
		PlayerController pc = screen.gameObject.AddComponent<PlayerController>( );
		pc.playerScreen = screen;
		pc.playerName = Label( "Name", t );
		pc.characterScreen = Screen<ScreenController>( "CharacterScreen", t );
		// CharacterName is an InputField under a nested screen. A send to it with no argument
		// hands its text to the first one-string method of that name found from the field upward.
		pc.characterName = Input( "CharacterName", pc.characterScreen.transform );
		pc.globalLeaders = Board( "GlobalBoard", t, "Power" );
		pc.weeklyLeaders = Board( "WeeklyBoard", t, "WeeklyPower" );
		// The range is 0 to 200, so PowerGage.SetValue(50) fills to (50 - 0) / (200 - 0) = 0.25.
		pc.gage = Gage( "PowerGage", t, 0, 200 );

		LevelUp levelUp = Make( "LevelUp", t ).AddComponent<LevelUp>( );
		levelUp.playerLevel = Label( "Level", levelUp.transform, "Level 0" );
		levelUp.playerProgressBar = Bar<ProgressBar>( "Progress", levelUp.transform );
		levelUp.levels = new List<int> { 0, 1, 3, 6, 10 };
		levelUp.particles = Fx( "Particles", levelUp.transform );
		levelUp.audioSrc = levelUp.gameObject.AddComponent<AudioSource>( );
		pc.levelUp = levelUp;

		pc.carousel = Make( "Carousel", t ).AddComponent<Carousel>( );
		pc.carousel.items = new List<CarouselItem>( );
		// There are three carousel items, Item0 to Item2, each a RawImage with its own AudioSource
		// and texture Characters/Hero-0 to Characters/Hero-2.
		for( int i = 0; i < 3; i++ ) {
			RawImage item = Image( "Item" + i, pc.carousel.transform, "Characters/Hero-" + i );
			item.gameObject.AddComponent<AudioSource>( );
			pc.carousel.items.Add( item.gameObject.AddComponent<CarouselItem>( ) );
		}

		Button<LargeButton>( "Play", t, "Play" );
		// Website and Quit get a CanvasGroup of their own, so each can be hidden from Look or shut
		// to Send apart from the rest of the screen.
		Button<CanvasButton>( "Website", t, "Website" ).AddComponent<CanvasGroup>( );
		Button<CanvasButton>( "Quit", t, "Quit" ).AddComponent<CanvasGroup>( );

		PlayerAvatar avatar = Image( "Avatar", t, "Avatar" ).gameObject.AddComponent<PlayerAvatar>( );
		avatar.visibleScale = Vector3.one;
		avatar.smoke = Fx( "Smoke", avatar.transform );
		LevelBar bar = Make( "LevelBar", t ).AddComponent<LevelBar>( );
		bar.bar = Image( "Bar", bar.transform, "LevelBar" );
		bar.level = Label( "Level", bar.transform, "Level 1" );
		bar.colorNormal = Color.white;
		bar.colorHighlight = highlight;
		// The two play prompts differ only in which DeviceVisible flag is set: mobile for
		// TapToPlay, standalone for ClickToPlay.
		Label( "TapToPlay", t, "Tap to play" ).gameObject.AddComponent<DeviceVisible>( ).isMobileVisible = true;
		Label( "ClickToPlay", t, "Click to play" ).gameObject.AddComponent<DeviceVisible>( ).isStandaloneVisible = true;
		return screen;
	}

	static Leaderboard Board(string name, Transform parent, string stat) {
		// Each board gets a CanvasGroup and its own Row template made by Prefab, a root that Look
		// skips. The template holds a RawImage background and Rank, Player and Power labels.
		Leaderboard board = Make( name, parent ).AddComponent<Leaderboard>( );
		board.gameObject.AddComponent<CanvasGroup>( );
		board.statName = stat;
		GameObject row = Prefab( "Row" );
		LeaderboardRow r = row.AddComponent<LeaderboardRow>( );
		r.background = row.AddComponent<RawImage>( );
		r.rank = Label( "Rank", row.transform );
		r.player = Label( "Player", row.transform );
		r.power = Label( "Power", row.transform );
		r.colorNormal = Color.white;
		r.colorHighlight = highlight;
		board.rowObj = row;
		return board;
	}

	static ScreenController GameScreen() {
		ScreenController screen = Screen<ScreenController>( "GameScreen", null );
		Transform t = screen.transform;
		TableController table = screen.gameObject.AddComponent<TableController>( );
		table.background = Image( "Background", t, "" );
		table.content = Make( "Content", t ).AddComponent<TableContent>( );
		// The drop table is read from data/DropTable.csv under the app's base directory while the
		// scene is built. If that file is missing, File.ReadAllText throws and Build stops here,
		// before the rest of the scene exists.
		table.dropTable = new TextAsset( File.ReadAllText( Path.Combine( AppContext.BaseDirectory, "data", "DropTable.csv" ) ) );

		TableTheme theme = Make( "Theme", t ).AddComponent<TableTheme>( );
		theme.background = Tex( "Themes/Dungeon" );
		theme.cardFront = Tex( "Themes/CardFront" );
		theme.cardBack = Tex( "Themes/CardBack" );
		theme.textColor = Color.white;
		table.themes = new List<TableTheme> { theme };

		table.grid = Make( "Grid", t ).AddComponent<TableGrid>( );
		table.grid.slots = new List<TableSlot>( );
		// Sixteen slots form a 4 by 4 grid, 100 apart: slot i sits at x = 100 * (i % 4), y = 100 *
		// (i / 4), so Slot6 is at (200, 100).
		for( int i = 0; i < 16; i++ ) {
			table.grid.slots.Add( Make( "Slot" + i, table.grid.transform, 100 * ( i % 4 ), 100 * ( i / 4 ) ).AddComponent<TableSlot>( ) );
		}
		// The card template lives under the CardPrefab root, so Look leaves it out; its
		// SpellTarget is linked back to the card.
		TableCard card = Card( "Card", Prefab( "CardPrefab" ).transform, theme );
		card.spellTarget = Target( card.transform );
		card.spellTarget.card = card;
		card.special = Special( card.transform );
		table.grid.cardObj = card.gameObject;

		table.popup = Popup( t );
		table.mainMonster = Make( "MainMonster", t ).AddComponent<MainMonster>( );
		table.mainMonster.img = table.mainMonster.gameObject.AddComponent<RawImage>( );
		table.mainMonster.titleGrp = Make( "TitleGroup", table.mainMonster.transform ).AddComponent<CanvasGroup>( );
		table.mainMonster.title = Label( "Title", table.mainMonster.titleGrp.transform );
		table.mainMonster.power = Label( "Power", table.mainMonster.titleGrp.transform );
		table.glow = Make( "TurnGlow", t ).AddComponent<TurnGlow>( );
		table.glow.particles = table.glow.gameObject.AddComponent<ParticleSystem>( );
		table.glow.gameObject.AddComponent<AudioSource>( );

		// Monsters built here are marked isMine and handed to the You seat, which keeps this same
		// list. Each CPU seat passes null and gets three monsters of its own with isMine false.
		table.monsters = Monsters( Make( "Monsters", t ).transform, true );
		table.players = new List<Player>( );
		table.mainPlayer = Seat( "You", t, 0, theme, table.monsters );
		table.players.Add( table.mainPlayer );
		List<SpellTarget> targets = new List<SpellTarget>( );
		foreach( string name in new string[] { "Cpu1", "Cpu2" } ) {
			// Seats sit 300 apart at y = -300: You at x 0, Cpu1 at 300 and Cpu2 at 600, since
			// Count grows as each seat is added.
			Player p = Seat( name, t, table.players.Count * 300, theme, null );
			p.ai = p.gameObject.AddComponent<PlayerAI>( );
			p.ai.names = new List<string> { "Grok", "Zara", "Morg", "Pip" };
			// Only CPU seats get a SpellTarget, and only those targets are given to the
			// SpellCaster below.
			SpellTarget target = Target( p.transform );
			target.player = p;
			targets.Add( target );
			table.players.Add( p );
		}
		Transform you = table.mainPlayer.transform;
		// The player's two spells are IceSpell with power 2, aimed at a player, and PoisonSpell
		// with power 5, aimed at a card.
		table.mainPlayer.spells = new List<Spell> {
			Spell<IceSpell>( "IceSpell", you, 2, SpellPointer.TriggerType.Player ),
			Spell<PoisonSpell>( "PoisonSpell", you, 5, SpellPointer.TriggerType.Card )
		};
		Make( "SpellCaster", t ).AddComponent<SpellCaster>( ).playerTargets = targets;
		return screen;
	}

	static TablePopup Popup(Transform parent) {
		TablePopup popup = Make( "Popup", parent ).AddComponent<TablePopup>( );
		popup.gameObject.AddComponent<AudioSource>( );
		popup.icon = Image( "Icon", popup.transform, "" );
		popup.title = Label( "Title", popup.transform );
		popup.label = Label( "Label", popup.transform );
		popup.power = Label( "Power", popup.transform );
		popup.colorNormal = Color.white;
		popup.colorPoison = new Color( 0.4f, 1, 0.4f );
		popup.equipBtn = ImgButton( "Equip", popup.transform );
		popup.destroyBtn = ImgButton( "Destroy", popup.transform );
		return popup;
	}

	/// <summary>
	/// Glow starts inactive, and Look skips inactive objects along with their children, so Glow is
	/// printed only once it is activated. The locked texture is named from the button, e.g.
	/// Buttons/Equip-locked.
	/// </summary>
	static ImgButton ImgButton(string name, Transform parent) {
		RawImage img = Image( name, parent, "Buttons/" + name );
		img.gameObject.AddComponent<CanvasGroup>( );
		img.gameObject.AddComponent<AudioSource>( );
		ImgButton b = img.gameObject.AddComponent<ImgButton>( );
		b.glow = Image( "Glow", b.transform, "Buttons/Glow" ).gameObject;
		b.glow.SetActive( false );
		b.lockedImg = Tex( "Buttons/" + name + "-locked" );
		b.colorNormal = Color.white;
		b.colorHover = hover;
		b.colorLocked = faded;
		return b;
	}

	static List<Monster> Monsters(Transform parent, bool isMine) {
		List<Monster> list = new List<Monster>( );
		string[] titles = { "Goblin", "Troll", "Dragon" };
		int[] powers = { 10, 25, 45 };
		for( int i = 0; i < 3; i++ ) {
			// Monster i shows its thumb texture, e.g. Monsters/Troll-thumb with power 25;
			// mainTexture and deadTexture take Monsters/Troll and Monsters/Troll-dead.
			RawImage img = Image( "Monster" + i, parent, "Monsters/" + titles[i] + "-thumb" );
			img.gameObject.AddComponent<AudioSource>( );
			Monster m = img.gameObject.AddComponent<Monster>( );
			m.title = titles[i];
			m.power = powers[i];
			m.isMine = isMine;
			m.particles = Fx( "Particles", m.transform );
			m.mainTexture = Tex( "Monsters/" + titles[i] );
			m.deadTexture = Tex( "Monsters/" + titles[i] + "-dead" );
			m.colorFaded = faded;
			m.colorReady = Color.white;
			list.Add( m );
		}
		return list;
	}

	static Player Seat(string name, Transform parent, float x, TableTheme theme, List<Monster> monsters) {
		GameObject go = Make( name, parent, x, -300 );
		go.AddComponent<AudioSource>( );
		Player p = go.AddComponent<Player>( );
		p.title = Label( "Name", go.transform );
		// Each seat's gage runs 0 to 45, so SetValue(10) fills to 10 / 45, about 0.22.
		p.gage = Gage( "Gage", go.transform, 0, 45 );
		p.spells = new List<Spell>( );
		p.items = new List<PlayerSlot>( );
		// The three item slots sit at x 0, 60 and 120, each holding a card drawn with the theme's
		// front and back.
		for( int i = 0; i < 3; i++ ) {
			PlayerSlot slot = Make( "Item" + i, go.transform, 60 * i, 0 ).AddComponent<PlayerSlot>( );
			slot.card = Card( "Card", slot.transform, theme );
			p.items.Add( slot );
		}
		// GlowPoint carries no components of its own; it marks a position 80 above the seat's
		// origin.
		p.glow = Make( "GlowPoint", go.transform, 0, 80 ).transform;
		p.monsters = monsters ?? Monsters( Make( "Monsters", go.transform ).transform, false );
		p.poisonParticle = Fx( "PoisonParticles", go.transform );
		p.freezeParticle = Fx( "FreezeParticles", go.transform );
		p.special = Special( go.transform );
		return p;
	}

	/// <summary>
	/// The RawImage gets no texture here, so Look prints the card only after one is set. Front and
	/// back are the theme's texture objects, shared by every card built with that theme.
	/// </summary>
	static TableCard Card(string name, Transform parent, TableTheme theme) {
		GameObject go = Make( name, parent );
		go.AddComponent<RawImage>( );
		go.AddComponent<AudioSource>( );
		TableCard card = go.AddComponent<TableCard>( );
		card.front = theme.cardFront;
		card.back = theme.cardBack;
		card.particles = Fx( "Particles", go.transform );
		return card;
	}

	static SpellTarget Target(Transform parent) {
		GameObject go = Make( "SpellTarget", parent );
		go.AddComponent<CanvasGroup>( );
		go.AddComponent<Collider2D>( );
		Image( "Ring", go.transform, "Spells/Target" );
		return go.AddComponent<SpellTarget>( );
	}

	/// <summary>
	/// Special starts with no texture and so is not printed; poison and freeze hold the two
	/// textures it can show.
	/// </summary>
	static Special Special(Transform parent) {
		RawImage img = Image( "Special", parent, "" );
		img.gameObject.AddComponent<CanvasGroup>( );
		Special s = img.gameObject.AddComponent<Special>( );
		s.poison = Tex( "Specials/Poison" );
		s.freeze = Tex( "Specials/Freeze" );
		return s;
	}

	static T Spell<T>(string name, Transform parent, int power, SpellPointer.TriggerType type) where T : Spell, new() {
		RawImage img = Image( name, parent, "" );
		img.gameObject.AddComponent<AudioSource>( );
		T spell = img.gameObject.AddComponent<T>( );
		spell.title = name;
		spell.power = power;
		spell.img = img;
		spell.iconNormal = Tex( "Spells/" + name );
		spell.iconConsumed = Tex( "Spells/" + name + "-consumed" );
		spell.colorNormal = Color.white;
		spell.colorFaded = faded;

		// The pointer is a sibling of the spell, not its child, named by replacing Spell: IceSpell
		// gives IcePointer and PoisonSpell gives PoisonPointer. pointer.spell links it back to the
		// spell's transform.
		GameObject go = Make( name.Replace( "Spell", "Pointer" ), parent );
		go.AddComponent<RectTransform>( );
		go.AddComponent<RawImage>( ).texture = Tex( "Spells/Pointer" );
		go.AddComponent<AudioSource>( );
		SpellPointer pointer = go.AddComponent<SpellPointer>( );
		pointer.type = type;
		pointer.spell = spell.transform;
		pointer.particles = Fx( "Particles", go.transform );
		pointer.highlight = Image( "Highlight", go.transform, "Spells/Highlight" ).gameObject.AddComponent<CanvasGroup>( );
		spell.pointer = pointer;
		return spell;
	}

	/// <summary>
	/// Title and Label start as Dungeon and Power, while Description and Score start empty and are
	/// left out of Look until filled. The whole screen still starts at alpha 0 through its
	/// ScreenController.
	/// </summary>
	static ScreenController GameOverScreen() {
		ScreenController screen = Screen<ScreenController>( "GameOverScreen", null );
		GameOverController over = screen.gameObject.AddComponent<GameOverController>( );
		over.content = Make( "Content", screen.transform ).transform;
		over.card = Image( "Card", over.content, "" );
		over.title = Label( "Title", over.content, "Dungeon" );
		over.description = Label( "Description", over.content );
		over.score = Label( "Score", over.content );
		over.label = Label( "Label", over.content, "Power" );
		over.textureWin = Tex( "GameOver/Win" );
		over.textureLost = Tex( "GameOver/Lost" );
		over.audioSrc = screen.gameObject.AddComponent<AudioSource>( );
		over.particles = Fx( "Particles", screen.transform );
		over.visibleScale = Vector3.one;
		over.visibleRot = new Vector3( 0, 0, 5 );
		return screen;
	}

	static void Particles() {
		ParticleController pc = Make( "Particles" ).AddComponent<ParticleController>( );
		pc.freeze = Fx( "Freeze", pc.transform );
		pc.freeze.gameObject.AddComponent<AudioSource>( );
		pc.poison = Fx( "Poison", pc.transform );
		pc.poison.gameObject.AddComponent<AudioSource>( );
		pc.liberate = Fx( "Liberate", pc.transform );
		// The explosion is a prefab root holding only a ParticleSystem, and it is kept out of
		// Look.
		pc.explosion = Prefab( "Explosion" );
		pc.explosion.AddComponent<ParticleSystem>( );
	}

	static void Lines() {
		LineDrawer lines = Make( "Lines" ).AddComponent<LineDrawer>( );
		lines.gameObject.AddComponent<CanvasGroup>( );
		lines.pivot = Image( "Pivot", lines.transform, "Lines/Pivot" ).transform;
		// The pivot is inactive from the start, so neither it nor its image appears in Look until
		// it is activated.
		lines.pivot.gameObject.SetActive( false );
		lines.line = Prefab( "Line" );
		lines.line.AddComponent<RectTransform>( );
		lines.line.AddComponent<RawImage>( ).texture = Tex( "Lines/Line" );
		lines.line.AddComponent<CanvasGroup>( );
		lines.line.AddComponent<LineObject>( );
	}

	/// <summary>
	/// Every object is made here. SetParent with false keeps local values, and localPosition is set
	/// after it, so x and y are offsets from the parent, or world positions for a root.
	/// </summary>
	static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0) {
		GameObject go = new GameObject( name );
		if( parent != null ) {
			go.transform.SetParent( parent, false );
		}
		go.transform.localPosition = new Vector3( x, y, 0 );
		return go;
	}

	/// <summary>
	/// A prefab is a parentless root registered with World.KeepAsPrefab, which is what Look's
	/// InPrefab check leaves out.
	/// </summary>
	static GameObject Prefab(string name) {
		GameObject go = Make( name );
		World.KeepAsPrefab( go );
		return go;
	}

	/// <summary>
	/// The CanvasGroup is what ScreenController.Start fetches and sets to hidden, and what Fade
	/// later tweens; a screen without it would have nothing to fade.
	/// </summary>
	static T Screen<T>(string name, Transform parent) where T : ScreenController, new() {
		GameObject go = Make( name, parent );
		go.AddComponent<CanvasGroup>( );
		return go.AddComponent<T>( );
	}

	/// <summary>
	/// This returns the button's GameObject rather than T. Only a LargeButton gets normal and hover
	/// colours, while a CanvasButton keeps its defaults.
	/// </summary>
	static GameObject Button<T>(string name, Transform parent, string text) where T : MonoBehaviour, new() {
		RawImage img = Image( name, parent, "Buttons/" + name );
		img.gameObject.AddComponent<AudioSource>( );
		Label( "Text", img.transform, text );
		T b = img.gameObject.AddComponent<T>( );
		if( b is LargeButton ) {
			( b as LargeButton ).colorNormal = Color.white;
			( b as LargeButton ).colorHover = hover;
		}
		return img.gameObject;
	}

	static PowerGage Gage(string name, Transform parent, int min, int max) {
		PowerGage gage = Bar<PowerGage>( name, parent );
		gage.value = Label( "Value", gage.transform, "0" );
		gage.min = min;
		gage.max = max;
		return gage;
	}

	/// <summary>
	/// The fill starts at x scale 0, as after ResetProgress. Look skips anything with an x scale
	/// under 0.001, so an empty bar's Fill image is not printed.
	/// </summary>
	static T Bar<T>(string name, Transform parent) where T : ProgressBar, new() {
		T bar = Make( name, parent ).AddComponent<T>( );
		bar.fill = Image( "Fill", bar.transform, "Bars/Fill" ).transform;
		bar.fill.localScale = new Vector3( 0, 1, 1 );
		return bar;
	}

	/// <summary>
	/// Look prints a Text only when its text is non-empty, so a label left at the default empty
	/// string appears only once something writes to it.
	/// </summary>
	static Text Label(string name, Transform parent, string text = "") {
		Text t = Make( name, parent ).AddComponent<Text>( );
		t.text = text;
		return t;
	}

	static InputField Input(string name, Transform parent) {
		return Make( name, parent ).AddComponent<InputField>( );
	}

	/// <summary>
	/// An empty name gives a null texture, and Look prints a RawImage only when it has one.
	/// </summary>
	static RawImage Image(string name, Transform parent, string texture) {
		RawImage img = Make( name, parent ).AddComponent<RawImage>( );
		img.texture = texture == "" ? null : Tex( texture );
		return img;
	}

	static ParticleSystem Fx(string name, Transform parent) {
		return Make( name, parent ).AddComponent<ParticleSystem>( );
	}

	/// <summary>
	/// This makes a 1 by 1 texture named by its path, and Look prints that name in angle brackets,
	/// e.g. &lt;Logo&gt;.
	/// </summary>
	static Texture2D Tex(string name) {
		Texture2D t = new Texture2D( 1, 1 );
		t.name = name;
		return t;
	}
}

// The battle scene (example1): the islands, the castle, the TouchManager with its decks and the unit
// prefabs, CtrInGame's buttons and countdown, the dialog, the camera; its Resources prefabs.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public static partial class Scenes
{
	// The trigger radius of every unit: units stand at y 24.7 or higher, clear of the islands' top (y 23).
	const float UnitRadius = 1.5f;

	static void Battle()
	{
		Camera camera = MainCamera(new Vector3(80, 79.18663f, -55), Vector3.zero);
		camera.transform.rotation = Quaternion.Euler(50, 0, 0);
		camera.fieldOfView = 40;
		camera.gameObject.AddComponent<TouchDrag>();
		camera.gameObject.AddComponent<PinchZoom>();
		Obj("AndroidManager", Vector3.zero).AddComponent<AndroidManager>();
		GameObject dialog = Obj("DialogObj", Vector3.zero);
		dialog.AddComponent<AudioSource>();
		Wire(dialog.AddComponent<Dialog>());

		// The enemy island is the rear one (GroundManager keeps it at the origin); units are placed on
		// the front one. Both tops are at y 23; the mines (x 67 .. 80) fall on the front island.
		GameObject rear = Box("enemyisland", Vector3.zero, new Vector3(124, 46, 110), null, "enemyisland");
		GameObject front = Box("readyisland", new Vector3(101, 0, -15), new Vector3(78, 46, 110), null, "readyisland");
		GroundManager ground = Obj("GroundManager", Vector3.zero).AddComponent<GroundManager>();
		ground.aRearIsland = rear;
		ground.aFrontIsland = front;
		rear.AddComponent<Renderer>();
		front.AddComponent<Renderer>();
		ground.aDesertMaterials = new Material[] { Blank<Material>("desert") };
		ground.aForestMaterials = new Material[] { Blank<Material>("forest") };

		// The castle stands in front of the defenders, facing the front island.
		GameObject castle = Box("Dcastle", new Vector3(56, 27, -8), new Vector3(8, 8, 8), null, "dcastle");
		Wire(castle.AddComponent<Dcastle>());

		GameObject tm = Obj("TouchManager", Vector3.zero);
		tm.AddComponent<AudioSource>();
		TouchManager touch = tm.AddComponent<TouchManager>();
		Wire(touch);
		touch.aCastle = castle;
		touch.aInvadeTxt = Obj("InvadeTxt", Vector3.zero, tm).AddComponent<TextMesh>();
		// Decks show as the stage allows; each deck's counter sits in a holder that the stage can hide.
		foreach (string unit in new[] { "Marin", "Ninja", "Ghost", "Templer", "Goliath", "Tank", "Elf" })
		{
			GameObject deck = Obj("Deck" + unit, Vector3.zero, tm, null, false);
			Field(touch, "Deck" + unit, deck);
			if (unit != "Elf")
			{
				Field(touch, "DeckIn" + unit, Obj("DeckIn" + unit, Vector3.zero, deck, null, false));
				Field(touch, unit + "V", Obj(unit + "V", Vector3.zero, deck, null, false));
			}
			GameObject holder = Obj(unit + "Popul", Vector3.zero, deck);
			Field(touch, "a" + unit + "_Pupul_Num", Obj(unit + "Num", Vector3.zero, holder).AddComponent<tk2dTextMesh>());
		}
		touch.OMarine = Unit<OMarine>("OMarine", new[] { "Idle", "Sprint_Marine", "Shoot_Marine_Once" }, "Fire", "aThunderObj", "SelectMark");
		touch.OTank = Unit<OTank>("OTank", new string[0], "spPoint", "muzzleFlash", "Posin", "SelectMark", "LockDownCircle");
		touch.OGhost = Unit<OGhost>("OGhost", new[] { "idle", "run", "stand, attack single shot" }, "spPoint", "SelectMark");
		touch.OGoliat = Unit<OGoliat>("OGoliat", new[] { "getUp", "walk", "shoot", "idle" }, "muzzleFlash", "LockDownCircle");
		touch.ONinja = Unit<ONinja>("ONinja", new[] { "idle", "run", "attack_ninja" });
		touch.OTempler = Unit<OTempler>("OTempler", new[] { "Walk", "Idle1", "Magic Attack2", "Magic Attack" }, "SelectMark");
		touch.OElf = Unit<OElf>("OElf", new[] { "attack" }, "spPoint");
		touch.DMarine = Unit<DMarine>("DMarine", new[] { "Idle", "Sprint", "Shoot_Marine_Once" }, "Fire", "aThunderObj");
		touch.DTank = Unit<DTank>("DTank", new string[0], "spPoint", "muzzleFlash", "Posin", "LockDownCircle");
		touch.DGoliat = Unit<DGoliat>("DGoliat", new[] { "getUp", "walk", "shoot", "idle" }, "muzzleFlash", "LockDownCircle");
		touch.DNinja = Unit<DNinja>("DNinja", new[] { "idle", "run", "attack_ninja" });
		touch.DGhost = Unit<DGhost>("DGhost", new[] { "idle", "run", "stand, attack single shot" }, "spPoint", "SelectMark");
		touch.DTempler = Unit<DTempler>("DTempler", new[] { "Walk", "Idle1", "Magic Attack2", "Magic Attack" }, "SelectMark");
		touch.DElf = Unit<DElf>("DElf", new[] { "attack" }, "spPoint");
		touch.OGhost.GetComponent<OGhost>().bullet = Bullet("OLockBullet01", false);
		touch.DGhost.GetComponent<DGhost>().bullet = Bullet("DLockBullet01", false);
		touch.OElf.GetComponent<OElf>().bullet = Bullet("ElfBullet", true, typeof(ElfBullet));
		touch.DElf.GetComponent<DElf>().bullet = Bullet("DElfBullet", true, typeof(DElfBullet));
		// Elf bombs weigh 2.5 and 1.7: each elf's push, scaled by the distance to its target, lands
		// its bomb about there.
		touch.OElf.GetComponent<OElf>().bullet.rigidbody.mass = 2.5f;
		touch.DElf.GetComponent<DElf>().bullet.rigidbody.mass = 1.7f;
		// Mines fall from y 30 onto the island (a solid ball) and sense units with a wider trigger.
		touch.DMine = Host.Asset("DMine", root =>
		{
			Wire(root.AddComponent<DMine>());
			root.AddComponent<Renderer>();
			root.AddComponent<AudioSource>();
			root.AddComponent<SphereCollider>();
			SphereCollider sense = root.AddComponent<SphereCollider>();
			sense.radius = 3f;
			sense.isTrigger = true;
			root.AddComponent<Rigidbody>();
		});

		GameObject game = Obj("CtrInGame", Vector3.zero);
		game.AddComponent<AudioSource>();
		CtrInGame inGame = game.AddComponent<CtrInGame>();
		Wire(inGame);
		inGame.aReadyButton = Obj("ReadyButton", Vector3.zero, game);
		inGame.aBattleButton = Obj("BattleButton", Vector3.zero, game);
		inGame.aReadyNum = Obj("ReadyNum", Vector3.zero, game, null, false);
		Obj("num_img", Vector3.zero, inGame.aReadyNum).AddComponent<tk2dSprite>().SetSprite("3");
		GameObject text = Obj("DiscriptPvP", Vector3.zero, game);
		text.AddComponent<Renderer>();
		inGame.aDiscriptPvP_txt01 = text.AddComponent<TextMesh>();
		GameObject bg = Obj("Bg", Vector3.zero, game);
		bg.AddComponent<Renderer>();
		inGame.aBg = bg.AddComponent<tk2dSprite>();
		inGame.aNaras = Obj("CtrNara", Vector3.zero, game, null, false);
		inGame.aNaras.AddComponent<CtrNara>().aOtherNara_img = Obj("OtherNara", Vector3.zero, inGame.aNaras).AddComponent<tk2dSprite>();
	}

	static void Field(object target, string name, object value) { target.GetType().GetField(name).SetValue(target, value); }

	// Wires a script's public fields: art, sound and fonts get blank placeholders; a GameObject,
	// Renderer or ParticleSystem field gets the object's child of that name, else the effect or
	// prefab of that name.
	static void Wire(MonoBehaviour b)
	{
		foreach (FieldInfo f in b.GetType().GetFields())
		{
			Type t = f.FieldType;
			if (t == typeof(Texture) || t == typeof(AudioClip) || t == typeof(Font))
				f.SetValue(b, typeof(Scenes).GetMethod("Blank", BindingFlags.NonPublic | BindingFlags.Static).MakeGenericMethod(t).Invoke(null, new object[] { f.Name }));
			else if (t == typeof(GameObject) || t == typeof(Renderer) || t == typeof(ParticleSystem))
			{
				Transform child = b.transform.FindChild(f.Name);
				object v = child == null ? Effect(f.Name) : t == typeof(GameObject) ? (object)child.gameObject : child.gameObject.GetComponent(t);
				if (v != null) f.SetValue(b, v);
			}
		}
	}

	// Effects (blank objects) and the nuclear bomb, by the field names that hold them.
	static GameObject Effect(string name)
	{
		if (name == "Nuclear")
			return Host.Asset(name, root =>
			{
				Wire(root.AddComponent<Neclear>());
				root.AddComponent<AudioSource>();
				root.AddComponent<SphereCollider>().isTrigger = true;
				root.AddComponent<Rigidbody>();
			});
		if (name.StartsWith("effect")) return Host.Asset(name == "effectCyonicStorm" ? "CyonicStorm" : name, root => { });
		return null;
	}

	// A unit prefab: its script, an Animation with its clips (an animation event where the script
	// has one), an AudioSource, a trigger ball, a rigidbody that does not fall, and the children.
	static GameObject Unit<T>(string name, string[] clips, params string[] children) where T : MonoBehaviour
	{
		return Host.Asset(name, root =>
		{
			foreach (string child in children)
			{
				GameObject c = Obj(child, Vector3.zero, root, null, child != "aThunderObj" && child != "SelectMark" && child != "LockDownCircle");
				if (child == "Fire") c.AddComponent<ParticleSystem>();
				if (child == "muzzleFlash") c.AddComponent<Renderer>();
				if (child == "LockDownCircle") c.AddComponent<LockDown>();
			}
			root.AddComponent<AudioSource>();
			SphereCollider ball = root.AddComponent<SphereCollider>();
			ball.radius = UnitRadius;
			ball.isTrigger = true;
			root.AddComponent<Rigidbody>().useGravity = false;
			if (clips.Length > 0)
			{
				Animation animation = root.AddComponent<Animation>();
				foreach (string clip in clips)
				{
					if (clip == "attack_ninja") animation.AddClip(clip, 0.8f, "OnAttackAnimationEvent", 0.4f);
					else if (clip == "Shoot_Marine_Once") animation.AddClip(clip, 0.4f, typeof(T) == typeof(DMarine) ? "OnAttackOrcAnimationEvent" : null, 0.2f);
					else animation.AddClip(clip, clip.Contains("hoot") || clip.Contains("attack") ? 0.6f : 1f);
				}
			}
			Wire(root.AddComponent<T>());
		});
	}

	// A bullet: a small trigger ball on a rigidbody, falling or flying straight.
	static GameObject Bullet(string name, bool falls, Type script = null)
	{
		return Host.Asset(name, root =>
		{
			if (script != null) Wire((MonoBehaviour)root.AddComponent(script));
			SphereCollider ball = root.AddComponent<SphereCollider>();
			ball.isTrigger = true;
			root.AddComponent<Rigidbody>().useGravity = falls;
		});
	}

	static void BattlePrefabs()
	{
		Host.Asset("msg_obj", root =>
		{
			GameObject normal = Obj("normal", Vector3.zero, root, null, false);
			root.AddComponent<CtrMsg>().txt = Obj("txt", Vector3.zero, normal).AddComponent<TextMesh>();
		});
		Host.Asset("result_popup_ctr", root =>
		{
			CtrResultPopUp result = root.AddComponent<CtrResultPopUp>();
			result.aMineralPoint = Obj("MineralPoint", Vector3.zero, root).AddComponent<tk2dTextMesh>();
			result.aGasPoint = Obj("GasPoint", Vector3.zero, root).AddComponent<tk2dTextMesh>();
		});
		Host.Asset("skill_tutorial_obj", root =>
		{
			CtrSkillTutorial tutorial = root.AddComponent<CtrSkillTutorial>();
			tutorial.aStoryTxt = Obj("StoryTxt", Vector3.zero, root).AddComponent<TextMesh>();
			tutorial.aTutorialObj = Obj("TutorialObj", Vector3.zero, root);
			tutorial.aNextButton = Obj("NextButton", Vector3.zero, root);
		});
	}
}

/*
 * Holds the chosen mode and builds each floor's layout in the shared singleton states: player,
 * door, key, item, and the enemy and shot lists. Reset starts a run. InitStartFloor clears the
 * per-floor objects, places them according to GameMode and the player's NowFloor, and then takes
 * out anything that overlaps the player's near area. Higher modes randomize more positions and
 * directions, draw from larger item and enemy pools, and make more spawn attempts per floor. Save
 * formats the final result and writes it to a text file.
 */
using SharpDX;
using QuickEscaper3.Game.GUI;
using QuickEscaper3.Game.Resource;
using System;
using System.Collections.Generic;
using System.IO;

namespace QuickEscaper3.Game.State
{
	internal static class StateInitializer
	{
		public static string ModeString
		{
			get;
			private set;
		}

		public static GameMode GameMode
		{
			get;
			private set;
		}

		/// <summary>
		/// Builds the result text from ModeString, the floor the player reached and the score. It
		/// writes the text to 結果.txt in the working directory, replacing any earlier file, and
		/// returns the same text for display.
		/// </summary>
		public static string Save()
		{
			string text = "";
			using (StreamWriter streamWriter = new StreamWriter("結果.txt"))
			{
				text = text + "・" + ModeString + "でゲームオーバー\n\n";
				text = text + PlayerState.Instance.NowFloorText + "に到達\n";
				text += PlayerState.Instance.ScoreText;
				streamWriter.WriteLine(text);
			}
			return text;
		}

		/// <summary>
		/// Sets the mode fields and resets the player, door, key, item and both enemy lists, but
		/// places nothing. ModeSelectScene follows it with InitStartFloor.
		/// </summary>
		public static void Reset(string modeString, GameMode gameMode)
		{
			ModeString = modeString;
			GameMode = gameMode;
			PlayerState.Instance.Reset();
			DoorState.Instance.Init();
			KeyState.Instance.Init();
			ItemState.Instance.Init();
			EnemyState.List.Clear();
			EnemyShot.List.Clear();
		}

		/// <summary>
		/// Reinitializes the door, key, item and enemy lists, then dispatches on GameMode.
		/// PlayerNearObjectDelete runs last so that it sees the final layout.
		/// </summary>
		public static void InitStartFloor()
		{
			PlayerState.Instance.InitFloorStartTime();
			DoorState.Instance.Init();
			KeyState.Instance.Init();
			ItemState.Instance.Init();
			EnemyState.List.Clear();
			EnemyShot.List.Clear();
			switch (GameMode)
			{
			case GameMode.Easy:
				InitEasy();
				break;
			case GameMode.Medium:
				InitMedium();
				break;
			case GameMode.Hard:
				InitHard();
				break;
			case GameMode.VeryHard:
				InitVeryHard();
				break;
			case GameMode.Last:
				InitLast();
				break;
			default:
				// A GameMode value with no case here throws, so a new mode needs its own branch.
				throw new NotImplementedException();
			}
			PlayerNearObjectDelete();
		}

		/// <summary>
		/// Floors 1 to 4 have fixed layouts, each ending in an early return, and floors above 4 are
		/// drawn at random. Any other floor number leaves the state as the Init calls left it.
		/// </summary>
		private static void InitEasy()
		{
			PlayerState player = PlayerState.Instance;
			DoorState door = DoorState.Instance;
			KeyState key = KeyState.Instance;
			ItemState item = ItemState.Instance;
			List<EnemyState> list = EnemyState.List;
			int nowFloor = player.NowFloor;
			if (nowFloor == 1)
			{
				player.X = 200f;
				key.IsGet = false;
				key.X = 100f;
				door.X = 280f;
				return;
			}
			if (nowFloor == 2)
			{
				player.X = 360f;
				list.Add(new EnemyState.Jumper
				{
					X = 140f
				});
				door.X = 20f;
				return;
			}
			if (nowFloor == 3)
			{
				door.X = 200f;
				item.IsGet = false;
				item.ItemType = ItemType.TimeHeel;
				item.X = 280f;
				return;
			}
			if (nowFloor == 4)
			{
				list.Add(new EnemyState.WalkMan
				{
					Direction = Direction.Right,
					X = 200f
				});
				door.X = 200f;
				item.IsGet = false;
				item.ItemType = ItemType.LifeHeel;
				item.X = 280f;
				return;
			}
			if (nowFloor > 4)
			{
				// IsGet is the flag PlayerNearObjectDelete sets to take an item out of play. Here,
				// for example, a draw of 35 gives true and a draw of 12 gives false.
				item.IsGet = (Randomizer.GetNum(101) > 20);
				item.X = Randomizer.GetRandomX(item);
				switch (Randomizer.GetNum(2))
				{
				case 0:
					item.ItemType = ItemType.TimeHeel;
					break;
				case 1:
					item.ItemType = ItemType.LifeHeel;
					break;
				}
				// This must come after the random rolls, or they would overwrite it. A low-life
				// player then gets an untaken LifeHeel item whatever the draws were.
				if (player.IsLifeFew)
				{
					item.IsGet = false;
					item.ItemType = ItemType.LifeHeel;
				}
				door.X = Randomizer.GetRandomX(door);
				key.X = Randomizer.GetRandomX(key);
				// In Easy, a draw below 20 gives IsGet true. Medium uses a draw above 40, Hard a
				// draw above 80, and VeryHard and Last always set false.
				key.IsGet = (Randomizer.GetNum(101) < 20);
				// These floors get at most one enemy: a draw of 49 spawns one and a draw of 50
				// does not. GetNum(4) then picks one of the four types by case.
				if (Randomizer.GetNum(101) < 50)
				{
					EnemyState enemyState = null;
					switch (Randomizer.GetNum(4))
					{
					case 0:
						enemyState = new EnemyState.Jumper();
						break;
					case 1:
						enemyState = new EnemyState.WalkMan();
						break;
					case 2:
						enemyState = new EnemyState.FatWalkMan();
						break;
					case 3:
						enemyState = new EnemyState.Cannon();
						break;
					}
					list.Add(enemyState);
					return;
				}
			}
		}

		private static void InitMedium()
		{
			PlayerState player = PlayerState.Instance;
			DoorState door = DoorState.Instance;
			KeyState key = KeyState.Instance;
			ItemState item = ItemState.Instance;
			List<EnemyState> list = EnemyState.List;
			int nowFloor = player.NowFloor;
			// Medium, Hard and VeryHard fix only floor 0, and every later floor is random.
			if (nowFloor == 0)
			{
				player.X = 20f;
				door.X = 280f;
				return;
			}
			// The comparison is reversed from Easy, so here IsGet is true only on a draw below 20.
			item.IsGet = (Randomizer.GetNum(101) < 20);
			item.X = Randomizer.GetRandomX(item);
			switch (Randomizer.GetNum(3))
			{
			case 0:
				item.ItemType = ItemType.TimeHeel;
				break;
			case 1:
				item.ItemType = ItemType.LifeHeel;
				break;
			case 2:
				item.ItemType = ItemType.ScoreUp0;
				break;
			}
			if (player.IsLifeFew)
			{
				item.IsGet = false;
				item.ItemType = ItemType.LifeHeel;
			}
			door.X = Randomizer.GetRandomX(door);
			key.X = Randomizer.GetRandomX(key);
			key.IsGet = (Randomizer.GetNum(101) > 40);
			if (Randomizer.GetNum(101) < 50)
			{
				EnemyState enemyState = null;
				// Eight enemy types, adding ShieldMan, Wheel and both mimics to Easy's four.
				switch (Randomizer.GetNum(8))
				{
				case 0:
					enemyState = new EnemyState.Jumper();
					break;
				case 1:
					enemyState = new EnemyState.WalkMan();
					break;
				case 2:
					enemyState = new EnemyState.FatWalkMan();
					break;
				case 3:
					enemyState = new EnemyState.Cannon();
					break;
				case 4:
					enemyState = new EnemyState.ShieldMan();
					break;
				case 5:
					enemyState = new EnemyState.Wheel();
					break;
				case 6:
					enemyState = new EnemyState.ItemMimic();
					break;
				case 7:
					enemyState = new EnemyState.DoorMimic();
					break;
				}
				list.Add(enemyState);
			}
		}

		private static void InitHard()
		{
			PlayerState player = PlayerState.Instance;
			DoorState door = DoorState.Instance;
			KeyState key = KeyState.Instance;
			ItemState item = ItemState.Instance;
			List<EnemyState> list = EnemyState.List;
			int nowFloor = player.NowFloor;
			if (nowFloor == 0)
			{
				player.X = 20f;
				door.X = 280f;
				// From Hard onward, the facing of the door, item and key is randomized as well.
				door.Direction = Randomizer.GetDirection();
				return;
			}
			item.IsGet = (Randomizer.GetNum(101) < 20);
			item.X = Randomizer.GetRandomX(item);
			item.Direction = Randomizer.GetDirection();
			// Six item types here. A LifePinch can be drawn, but the IsLifeFew override below
			// still replaces it with LifeHeel when life is low.
			switch (Randomizer.GetNum(6))
			{
			case 0:
				item.ItemType = ItemType.TimeHeel;
				break;
			case 1:
				item.ItemType = ItemType.LifeHeel;
				break;
			case 2:
				item.ItemType = ItemType.ScoreUp0;
				break;
			case 3:
				item.ItemType = ItemType.ScoreUp1;
				break;
			case 4:
				item.ItemType = ItemType.LifeHeelMax;
				break;
			case 5:
				item.ItemType = ItemType.LifePinch;
				break;
			}
			if (player.IsLifeFew)
			{
				item.IsGet = false;
				item.ItemType = ItemType.LifeHeel;
			}
			door.X = Randomizer.GetRandomX(door);
			door.Direction = Randomizer.GetDirection();
			key.X = Randomizer.GetRandomX(key);
			key.Direction = Randomizer.GetDirection();
			key.IsGet = (Randomizer.GetNum(101) > 80);
			// The spawn threshold rises to draws below 70 and the pool to twelve types, with one
			// attempt per floor.
			if (Randomizer.GetNum(101) < 70)
			{
				EnemyState enemyState = null;
				switch (Randomizer.GetNum(12))
				{
				case 0:
					enemyState = new EnemyState.Jumper();
					break;
				case 1:
					enemyState = new EnemyState.WalkMan();
					break;
				case 2:
					enemyState = new EnemyState.FatWalkMan();
					break;
				case 3:
					enemyState = new EnemyState.Cannon();
					break;
				case 4:
					enemyState = new EnemyState.ShieldMan();
					break;
				case 5:
					enemyState = new EnemyState.Wheel();
					break;
				case 6:
					enemyState = new EnemyState.ItemMimic();
					break;
				case 7:
					enemyState = new EnemyState.DoorMimic();
					break;
				case 8:
					enemyState = new EnemyState.Ghost();
					break;
				case 9:
					enemyState = new EnemyState.Satellite();
					break;
				case 10:
					enemyState = new EnemyState.SwordMan();
					break;
				case 11:
					enemyState = new EnemyState.Slime();
					break;
				}
				list.Add(enemyState);
			}
		}

		private static void InitVeryHard()
		{
			PlayerState player = PlayerState.Instance;
			DoorState door = DoorState.Instance;
			KeyState key = KeyState.Instance;
			ItemState item = ItemState.Instance;
			List<EnemyState> list = EnemyState.List;
			int nowFloor = player.NowFloor;
			if (nowFloor == 0)
			{
				player.X = 20f;
				// Unlike Medium and Hard, floor 0 here also puts the door at a random x.
				door.X = Randomizer.GetRandomX(door);
				door.Direction = Randomizer.GetDirection();
				return;
			}
			item.IsGet = (Randomizer.GetNum(101) < 20);
			item.X = Randomizer.GetRandomX(item);
			item.Direction = Randomizer.GetDirection();
			switch (Randomizer.GetNum(8))
			{
			case 0:
				item.ItemType = ItemType.TimeHeel;
				break;
			case 1:
				item.ItemType = ItemType.LifeHeel;
				break;
			case 2:
				item.ItemType = ItemType.ScoreUp0;
				break;
			case 3:
				item.ItemType = ItemType.ScoreUp1;
				break;
			case 4:
				item.ItemType = ItemType.ScoreUp2;
				break;
			case 5:
				item.ItemType = ItemType.LifeHeelMax;
				break;
			case 6:
				item.ItemType = ItemType.LifePinch;
				break;
			case 7:
				item.ItemType = ItemType.ScoreMultipleUp;
				break;
			}
			if (player.IsLifeFew)
			{
				item.IsGet = false;
				item.ItemType = ItemType.LifeHeel;
			}
			door.X = Randomizer.GetRandomX(door);
			door.Direction = Randomizer.GetDirection();
			key.X = Randomizer.GetRandomX(key);
			key.Direction = Randomizer.GetDirection();
			key.IsGet = false;
			// Two independent attempts, so a floor can hold zero, one or two enemies, possibly of
			// the same type.
			for (int i = 0; i < 2; i++)
			{
				if (Randomizer.GetNum(101) < 70)
				{
					EnemyState enemyState = null;
					switch (Randomizer.GetNum(12))
					{
					case 0:
						enemyState = new EnemyState.Jumper();
						break;
					case 1:
						enemyState = new EnemyState.WalkMan();
						break;
					case 2:
						enemyState = new EnemyState.FatWalkMan();
						break;
					case 3:
						enemyState = new EnemyState.Cannon();
						break;
					case 4:
						enemyState = new EnemyState.ShieldMan();
						break;
					case 5:
						enemyState = new EnemyState.Wheel();
						break;
					case 6:
						enemyState = new EnemyState.ItemMimic();
						break;
					case 7:
						enemyState = new EnemyState.DoorMimic();
						break;
					case 8:
						enemyState = new EnemyState.Ghost();
						break;
					case 9:
						enemyState = new EnemyState.Satellite();
						break;
					case 10:
						enemyState = new EnemyState.SwordMan();
						break;
					case 11:
						enemyState = new EnemyState.Slime();
						break;
					}
					list.Add(enemyState);
				}
			}
		}

		private static void InitLast()
		{
			PlayerState player = PlayerState.Instance;
			DoorState door = DoorState.Instance;
			KeyState key = KeyState.Instance;
			ItemState item = ItemState.Instance;
			List<EnemyState> list = EnemyState.List;
			int nowFloor = player.NowFloor;
			if (nowFloor == 0)
			{
				// Floor 0 also randomizes the player's x and the key's x.
				player.X = Randomizer.GetRandomX(player);
				door.X = Randomizer.GetRandomX(door);
				door.Direction = Randomizer.GetDirection();
				key.X = Randomizer.GetRandomX(key);
				return;
			}
			item.IsGet = (Randomizer.GetNum(101) < 20);
			item.X = Randomizer.GetRandomX(item);
			item.Direction = Randomizer.GetDirection();
			switch (Randomizer.GetNum(8))
			{
			case 0:
				item.ItemType = ItemType.TimeHeel;
				break;
			case 1:
				item.ItemType = ItemType.LifeHeel;
				break;
			case 2:
				item.ItemType = ItemType.ScoreUp0;
				break;
			case 3:
				item.ItemType = ItemType.ScoreUp1;
				break;
			case 4:
				item.ItemType = ItemType.ScoreUp2;
				break;
			case 5:
				item.ItemType = ItemType.LifeHeelMax;
				break;
			case 6:
				item.ItemType = ItemType.LifePinch;
				break;
			case 7:
				item.ItemType = ItemType.ScoreMultipleUp;
				break;
			}
			if (player.IsLifeFew)
			{
				item.IsGet = false;
				item.ItemType = ItemType.LifeHeel;
			}
			door.X = Randomizer.GetRandomX(door);
			door.Direction = Randomizer.GetDirection();
			key.X = Randomizer.GetRandomX(key);
			key.Direction = Randomizer.GetDirection();
			key.IsGet = false;
			// Three independent attempts, so a floor can hold up to three enemies.
			for (int i = 0; i < 3; i++)
			{
				if (Randomizer.GetNum(101) < 70)
				{
					EnemyState enemyState = null;
					switch (Randomizer.GetNum(12))
					{
					case 0:
						enemyState = new EnemyState.Jumper();
						break;
					case 1:
						enemyState = new EnemyState.WalkMan();
						break;
					case 2:
						enemyState = new EnemyState.FatWalkMan();
						break;
					case 3:
						enemyState = new EnemyState.Cannon();
						break;
					case 4:
						enemyState = new EnemyState.ShieldMan();
						break;
					case 5:
						enemyState = new EnemyState.Wheel();
						break;
					case 6:
						enemyState = new EnemyState.ItemMimic();
						break;
					case 7:
						enemyState = new EnemyState.DoorMimic();
						break;
					case 8:
						enemyState = new EnemyState.Ghost();
						break;
					case 9:
						enemyState = new EnemyState.Satellite();
						break;
					case 10:
						enemyState = new EnemyState.SwordMan();
						break;
					case 11:
						enemyState = new EnemyState.Slime();
						break;
					}
					list.Add(enemyState);
				}
			}
		}

		/// <summary>
		/// Clears the area around the player's start. A key or item whose BodyRect meets NearRect
		/// is marked taken, and any enemy that meets it is removed from the list.
		/// </summary>
		private static void PlayerNearObjectDelete()
		{
			PlayerState player = PlayerState.Instance;
			KeyState key = KeyState.Instance;
			ItemState item = ItemState.Instance;
			List<EnemyState> list = EnemyState.List;
			if (player.NearRect.Intersects(key.BodyRect))
			{
				key.IsGet = true;
			}
			if (player.NearRect.Intersects(item.BodyRect))
			{
				item.IsGet = true;
			}
			for (int i = 0; i < list.Count; i++)
			{
				if (player.NearRect.Intersects(list[i].BodyRect))
				{
					list.RemoveAt(i);
					// Steps back so the element shifted into slot i is tested. With [A, B, C],
					// removing A at i=0 sets i to -1, the loop raises it to 0, and B is tested.
					i--;
				}
			}
		}
	}
}

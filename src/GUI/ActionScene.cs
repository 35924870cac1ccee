/*
 * Runs the in-game screen. Each frame it advances the shared ActionPart unless the game is paused.
 * Once the player's life reaches zero, it waits 50 frames and then switches to the game-over
 * scene. The map is a 20 by 12 grid of 20-pixel tiles, and its bottom row is wall. RenderMap sets
 * the renderer offsets to (20, 50) and clips to the grid before it draws tiles and then objects.
 * Pausing freezes ActionPart and shows a message that is picked once, when the pause starts.
 */
namespace QuickEscaper3.Game.GUI {
    using QuickEscaper3.Game.Input;
    using QuickEscaper3.Game.Resource;
    using QuickEscaper3.Game.State;
    using SharpDX;
    using SharpDX.Direct2D1;
    using System;


    /// <summary>
    /// アクションシーンの処理を担います。
    /// </summary>
    internal sealed class ActionScene : Scene {

        /// <summary>
        /// Screen position of the map's top-left corner; RenderMap hands these to the renderer
        /// before drawing tiles and objects in map coordinates.
        /// </summary>
        public const float OffsetX = 20;
        public const float OffsetY = 50;

        public const int MassXCount = 20;
        public const int MassYCount = 12;

        public const int MassWidth = 20;
        public const int MassHeight = 20;

        /// <summary>
        /// MapWidth is 20 tiles × 20 px = 400. MapHeight is 220, the top edge of the last row (11 ×
        /// 20), so anything standing at MapHeight rests on the wall row that InitDisplay places
        /// there.
        /// </summary>
        public const float MapWidth = 400;
        public const float MapHeight = 220;

        public RectangleF MapRect { get { return new RectangleF( 0, 0, MapWidth, MapHeight ); } }

        /// <summary>
        /// While true, Updata skips ActionPart and Render shows the pause screen instead of the
        /// map.
        /// </summary>
        private bool isPause;


        /// <summary>
        /// Frames counted since the player died; Updata compares it with 50.
        /// </summary>
        private int gameOverTime;


        /// <summary>
        /// MapTile is a struct, so the array holds the tiles themselves, and assigning mapTiles[x,
        /// y].Tile changes the stored element in place.
        /// </summary>
        private MapTile[,] mapTiles = new MapTile[ MassXCount, MassYCount ];
        /// <summary>
        /// Chosen when a pause begins and kept for the whole pause.
        /// </summary>
        private string randomMessage = "";


        public ActionScene() {
            this.InitDisplay();
        }

        /// <summary>
        /// ディスプレイの初期化
        /// Playerが死んだ時、生成し直し
        /// </summary>
        public void InitDisplay() {
            // Easy's tiles are the starting values, and they remain if a Last-mode random number
            // falls outside 0 to 3.
            BitmapResource chip = BitmapResource.MapChipBack0;
            BitmapResource wall = BitmapResource.MapChipWall0;
            switch( StateInitializer.GameMode ) {
                case GameMode.Easy:
                    chip = BitmapResource.MapChipBack0;
                    wall = BitmapResource.MapChipWall0;
                    break;

                case GameMode.Medium:
                    chip = BitmapResource.MapChipBack1;
                    wall = BitmapResource.MapChipWall1;
                    break;

                case GameMode.Hard:
                    chip = BitmapResource.MapChipBack2;
                    wall = BitmapResource.MapChipWall2;
                    break;

                case GameMode.VeryHard:
                    chip = BitmapResource.MapChipBack3;
                    wall = BitmapResource.MapChipWall3;
                    break;

                case GameMode.Last:
                    // Background and wall are drawn independently, so Last mode can pair, for
                    // example, background 2 with wall 0.
                    switch( Randomizer.GetNum( 4 ) ) {
                        case 0: chip = BitmapResource.MapChipBack0; break;
                        case 1: chip = BitmapResource.MapChipBack1; break;
                        case 2: chip = BitmapResource.MapChipBack2; break;
                        case 3: chip = BitmapResource.MapChipBack3; break;
                    }
                    switch( Randomizer.GetNum( 4 ) ) {
                        case 0: wall = BitmapResource.MapChipWall0; break;
                        case 1: wall = BitmapResource.MapChipWall1; break;
                        case 2: wall = BitmapResource.MapChipWall2; break;
                        case 3: wall = BitmapResource.MapChipWall3; break;
                    }
                    break;

                // Any mode outside the five listed throws instead of leaving a tile set unchosen.
                default: throw new InvalidOperationException();
            }
            // Every cell gets the background first; the next loop overwrites the bottom row (y =
            // 11) with the wall, which acts as the floor.
            for( int x = 0; x < mapTiles.GetLength( 0 ); x++ ) {
                for( int y = 0; y < mapTiles.GetLength( 1 ); y++ ) {
                    mapTiles[ x, y ].Tile = chip;
                }
            }
            for( int x = 0; x < mapTiles.GetLength( 0 ); x++ ) {
                mapTiles[ x, mapTiles.GetLength( 1 ) - 1 ].Tile = wall;
            }
        }

        public override void Updata( KeyboardEvent e ) {
            //========================================
            // やられた時
            //========================================
            if( PlayerState.Instance.IsDead ) {
                // This runs only while dead. The return below also skips pause handling and
                // ActionPart, so the stage freezes during the wait. Because the test is ==, the
                // scene switches only once, on the 50th frame.
                gameOverTime++;
                if( gameOverTime == 50 ) {
                    Display.Scene = new GameOverScene();
                }
                return;
            }
            //========================================
            // ポーズ
            //========================================
            if( e.GetUseKeyState( UseKeyButton.Pause ) == UseKeyState.StartPress ) {
                if( !isPause ) {
                    isPause = true;
                    randomMessage = RandomMessage.Get();
                } else {
                    isPause = false;
                }
            }


            if( !isPause ) {
                ActionPart.Instance.Updata( e, this );
            }
        }

        public override void Render( DisplayRenderer dr ) {
            if( !isPause ) {
                this.RenderPlayerState( dr );
                this.RenderMap( dr );
            } else {
                // The resume hint names whichever key is currently bound to Pause.
                dr.DrawTextNormal( "・一時停止中", Color.Lime, 100, 20 );
                dr.DrawTextNormal(
                    UseKeyButtonEx.GetAtt( UseKeyButton.Pause ).NowKey + "キーを押して再開",
                    Color.Lime, 100, 100
                    );
                dr.DrawTextSmall( "・ランダムメッセージ", Color.Lime, 120, 250 );
                dr.DrawTextSmall( randomMessage, Color.Lime, 20, 275 );
            }
        }

        private void RenderPlayerState( DisplayRenderer dr ) {
            PlayerState player = PlayerState.Instance;
            dr.DrawTextNormal( player.NowFloorText, Color.Lime, 175, 15 );
            dr.DrawTextNormal( "倍率 " + player.ScoreMultiple, Color.Lime, 310, 15 );
            dr.DrawTextNormal( player.ScoreText, Color.Lime, 275, 305 );
            RenderTime( dr );
            RenderLife( dr );
        }

        private void RenderTime( DisplayRenderer dr ) {
            //========================================
            // 時間
            //========================================
            dr.DrawImage( BitmapResource.Item1, Direction.Right, 20, 15 );
            // The frame is a quarter of the map width, 100 px. The fill scales by the
            // remaining-time ratio, so 300 of 600 frames fills 50 px.
            dr.FillRectangle( Color.Aqua, 55, 15, ActionScene.MapWidth * 0.25f * PlayerState.Instance.TimeBarWidthPercent, 20 );
            dr.DrawRectangle( Color.Red, 2, 55, 15, ActionScene.MapWidth * 0.25f, 20 );
        }

        private void RenderLife( DisplayRenderer dr ) {
            //========================================
            // 残機
            //========================================
            PlayerState player = PlayerState.Instance;
            // One icon per possible life, 24 px apart from x = 20. With Life 4, icons 0 to 3 show
            // Item0 and icons 4 to 6 show DamageLife.
            for( int i = 0; i < PlayerState.LifeMax; i++ ) {
                BitmapResource sprite = BitmapResource.Item0;
                if( i >= player.Life ) {
                    sprite = BitmapResource.DamageLife;
                }
                dr.DrawImage( sprite, Direction.Right, 20 + i * 24, 305 );
            }
        }

        private void RenderMap( DisplayRenderer dr ) {
            //========================================
            // クリッピング
            //========================================
            var rect = new RectangleF( OffsetX, OffsetY, MapWidth, 240 );
            // Each push needs the matching PopAxisAlignedClip below in the same frame. Tiles are
            // drawn before objects, so objects appear on top.
            dr.RenderTarget.PushAxisAlignedClip( rect, AntialiasMode.Aliased );
            dr.OffsetX = OffsetX;
            dr.OffsetY = OffsetY;
            this.RenderMapTiles( dr );
            this.RenderMapObjects( dr );
            dr.RenderTarget.PopAxisAlignedClip();
        }

        private void RenderMapTiles( DisplayRenderer dr ) {
            //========================================
            // マップタイル
            //========================================
            for( int x = 0; x < mapTiles.GetLength( 0 ); x++ ) {
                for( int y = 0; y < mapTiles.GetLength( 1 ); y++ ) {
                    mapTiles[ x, y ].Render( dr, x, y );
                }
            }
        }

        private void RenderMapObjects( DisplayRenderer dr ) {
            ActionPart.Instance.Render( dr );
        }

        private struct MapTile {
            public BitmapResource Tile { get; set; }
            public void Render( DisplayRenderer dr, int x, int y ) {
                // Grid cell to pixel: cell (3, 11) is drawn at (60, 220) in map coordinates.
                dr.DrawImage( this.Tile, Direction.Right, x * MassWidth, y * MassHeight );
            }
        }
    }
}

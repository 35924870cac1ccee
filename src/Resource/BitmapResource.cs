namespace QuickEscaper3.Game.Resource
{
    /// <summary>
    /// ビットマップリソースの列挙型であり、リソースロード用の属性を持つ。
    /// </summary>
    internal enum BitmapResource
    {
        // タイトル です。
        [BitmapResourceAttribute("title", 250, 100)]
        Title,

        // プレイヤー です。
        [BitmapResourceAttribute("player")]
        Player,

        // プレイヤーの攻撃(通常) です。
        [BitmapResourceAttribute("player_attack")]
        PlayerAttack,

        // プレイヤーの攻撃(回転) です。
        [BitmapResourceAttribute("player_spin_attack", 60, 60)]
        PlayerSpinAttack,

        // 扉(開) です。
        [BitmapResourceAttribute("door_open")]
        DoorOpen,

        // 扉(閉) です。
        [BitmapResourceAttribute("door_close")]
        DoorClose,

        // 扉(鍵) です。
        [BitmapResourceAttribute("door_key")]
        DoorKey,

        // ダメージの文字 です。
        [BitmapResourceAttribute("damageLife")]
        DamageLife,

        // 回復(ハート) です。
        [BitmapResourceAttribute(@"item/0")]
        Item0,

        // 制限時間の増加(時計) です。
        [BitmapResourceAttribute(@"item/1")]
        Item1,

        // 得点の増加1(安)
        [BitmapResourceAttribute(@"item/2")]
        Item2,

        // 得点の増加2(普通)
        [BitmapResourceAttribute(@"item/3")]
        Item3,

        // 得点の増加3(高)
        [BitmapResourceAttribute(@"item/4")]
        Item4,

        // ライフ最大値の増加(青い薬) です。
        [BitmapResourceAttribute(@"item/5")]
        Item5,

        // ライフを瀕死の状態にする(紫の薬) です。
        [BitmapResourceAttribute(@"item/6")]
        Item6,

        // 得点の増加(マルチプル) です。
        [BitmapResourceAttribute(@"item/7")]
        Item7,

        // 敵0(青、前後に跳ねる)です。
        [BitmapResourceAttribute(@"enemy/0")]
        Enemy0,

        // 敵1(紫、ウロウロ歩く)です。
        [BitmapResourceAttribute(@"enemy/1")]
        Enemy1,

        // 敵2(黄色、ウロウロ歩く\2段マス)です。
        [BitmapResourceAttribute(@"enemy/2")]
        Enemy2,

        // 敵3(ピンク、スイスイ歩く\ガード)です。
        [BitmapResourceAttribute(@"enemy/3")]
        Enemy3,

        // 敵4(水色、手前を歩く\ガード)です。
        [BitmapResourceAttribute(@"enemy/4")]
        Enemy4,

        // 敵5(下の方を走りまわる)です。
        [BitmapResourceAttribute(@"enemy/5")]
        Enemy5,

        // 敵6(高い所を歩きまわる)です。
        [BitmapResourceAttribute(@"enemy/6")]
        Enemy6,

        // 敵7(近づくと攻撃)です。
        [BitmapResourceAttribute(@"enemy/7")]
        Enemy7,

        // 敵8(投げて来る)です。
        [BitmapResourceAttribute(@"enemy/8")]
        Enemy8,

        // 敵9(通常は見えない、近づくと見える、近いと攻撃)です。
        [BitmapResourceAttribute(@"enemy/9", 40, 20)]
        Enemy9,

        // 敵が飛ばせる弾、敵8
        [BitmapResourceAttribute(@"enemy/shot", 10, 10)]
        EnemyShot,

        // 敵用の攻撃、敵0〜5,9
        [BitmapResourceAttribute(@"enemy/weapon")]
        EnemyAttack,

        // マップチップ
        [BitmapResourceAttribute(@"map_chip/wall0")]
        MapChipWall0,

        // マップチップ
        [BitmapResourceAttribute(@"map_chip/wall1")]
        MapChipWall1,

        // マップチップ
        [BitmapResourceAttribute(@"map_chip/wall2")]
        MapChipWall2,

        // マップチップ
        [BitmapResourceAttribute(@"map_chip/wall3")]
        MapChipWall3,

        // マップチップ
        [BitmapResourceAttribute(@"map_chip/back0")]
        MapChipBack0,

        // マップチップ
        [BitmapResourceAttribute(@"map_chip/back1")]
        MapChipBack1,

        // マップチップ
        [BitmapResourceAttribute(@"map_chip/back2")]
        MapChipBack2,

        // マップチップ
        [BitmapResourceAttribute(@"map_chip/back3")]
        MapChipBack3,
    }
}

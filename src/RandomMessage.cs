/*
 * Picks one hint or remark string at random from a fixed list and returns it. The list is rebuilt
 * on every call and indexed with Randomizer.GetNum, which yields 0 up to Count - 1, so each entry
 * has an equal chance.
 */
using System.Collections.Generic;

namespace QuickEscaper3.Game
{
    /// <summary>
    /// ランダムメッセージクラス、文字列を生成する。
    /// </summary>
    internal static class RandomMessage
    {
        /// <summary>
        /// ランダムメッセージを取得する。
        /// </summary>
        /// <returns>ランダムメッセージ。</returns>
        public static string Get()
        {
            // A fresh list is built per call and nothing is cached between calls, so entries can
            // be edited here with no other setup.
            var list = new List<string>();
            // This entry states a total of 102 messages, and there are exactly 102 Add calls in
            // this method, so adding or removing an entry makes that count wrong unless this text
            // changes too.
            list.Add("ランダムメッセージの数は\nこれを含めて全102種類あるよ");
            list.Add("どうでもいい文章が表示されることもあるよ");
            list.Add("ここにランダムで文章が表示されるよ");
            list.Add("このゲームの制作期間は3日だよ");
            list.Add("今回は飛び道具ないよ");
            list.Add("エンディングはない");
            list.Add("ボスを出す予定だったけど没になったよ");
            list.Add("主人公を美少女にする予定だったけど没になったよ");
            list.Add("特にストーリーとかはない");
            list.Add("今回はどこまで進んでも難易度が上がったりしないよ");
            // Entries containing \n carry an explicit line break inside the string, so whatever
            // draws the message receives two lines of text.
            list.Add("無理だよモードだけ脱出する度に\n床と背景が変わるよ");
            list.Add("難易度によっては出てこない敵もいるよ");
            list.Add("難易度によっては落ちていないアイテムもいるよ");
            list.Add("超むずモードでは敵が最大２体でる");
            list.Add("無理だよモードでは敵が最大３体でる");
            list.Add("ゲームクリアはないよ、クリアがある予定だったけど");
            list.Add("全部で5つのモードがあるよ");
            list.Add("隠しモードとかはないよ");
            list.Add("回転斬りをうまく決めるのがコツだと思うよ多分");
            list.Add("移動すると滑るよ！気をつけよう");
            list.Add("攻撃キーを押すと攻撃できるよ");
            list.Add("ジャンプキーを押すとジャンプできるよ");
            list.Add("ジャンプ移動しながら\n攻撃キーを押すと回転斬り！カッコイイ！");
            list.Add("回転斬りを決めれば敵に大ダメージ！カッコイイ！");
            list.Add("回転斬りは敵の防御を貫通するよ！カッコイイ！");
            // Entries that describe game rules such as life, time limit, multiplier, items and
            // enemies are plain text only; they change no behaviour and must be kept in step by
            // hand if those rules change.
            list.Add("倍率が増えると取得できる得点も増えるよ");
            list.Add("ダメージを受けると倍率が１に戻るよ");
            list.Add("部屋にいられる時間は最大10秒しかないよ");
            list.Add("ライフが0になるとゲームオーバーになるよ");
            list.Add("制限時間が少ない時にダメージを受けると、\n制限時間が５秒になるよ");
            list.Add("部屋にいると常に制限時間が減ってくよ");
            list.Add("左上のゲージは制限時間を示している");
            list.Add("真ん中上のフロアは、今何フロアかを示している");
            list.Add("右上の倍率は、今倍率がいくつかを示している");
            list.Add("左下のハートマークは、現在のライフの数を示している");
            list.Add("右下の点は、現在のスコアを示している");
            list.Add("ライフの最大値は7だよ");
            list.Add("ゲーム開始のライフは4だよ");
            list.Add("扉の前で上キーを押すと脱出できるよ");
            list.Add("鍵が落ちている事もあるよ\n鍵は取らないと脱出できないよ");
            list.Add("鍵を取ると得点が増えるよ");
            list.Add("鍵を取ると扉が開くよ");
            list.Add("脱出時に制限時間が増えるよ");
            // The item total stated here matches the eight ItemType members only by hand; nothing
            // in the code links the two.
            list.Add("アイテムは全８種類！");
            list.Add("取ってはいけないアイテムもあるよ！");
            list.Add("アイテムは落ちているとは限らないよ");
            list.Add("ライフが少ないと超高確率でライフが出るよ");
            list.Add("ハートは取るとライフが回復するよ");
            list.Add("ライフが減ってない時にハートを取ると\n得点が増えるよ");
            list.Add("時計は取ると制限時間が増えるよ");
            list.Add("時計を取った時に制限時間が最大まで増えると\n得点も増えるよ");
            list.Add("コインは取ると得点が増えるよ");
            list.Add("ペンダントは取ると得点が増えるよ");
            list.Add("王冠は取るとすっごい得点が増えるよ");
            list.Add("緑の薬は取るとライフが完全回復！");
            list.Add("ライフが減ってない時に緑の薬を取ると\n得点が増えるよ");
            list.Add("紫の薬は取るとライフが１になってしまうよ！");
            list.Add("紫の薬は取ると倍率が１になってしまうよ！");
            list.Add("制限時間が少ない時に紫の薬を取ると\n制限時間が増えるよ一応");
            list.Add("青の薬は取ると倍率が増えるよ");
            list.Add("敵は全１２種類！");
            list.Add("敵を倒すと得点が増えるよ\n増える量は敵によって違うよ");
            list.Add("敵に触れるとダメージを受けるよ");
            list.Add("青いボールはその場で飛び跳ねるよ");
            list.Add("紫の棒人間は床を往復する");
            list.Add("灰色の棒人間は床を往復する");
            list.Add("灰色の棒人間は耐久力が高い");
            list.Add("大砲は時折弾を撃ってくるよ");
            list.Add("大砲はずっとこちらの方を向いてくるよ");
            list.Add("ピンクの棒人間は高速で床を往復する");
            list.Add("ピンクの棒人間は常に前方の攻撃を防御するよ");
            list.Add("青タイヤは高速で床を往復する");
            list.Add("青タイヤはある程度離れると反転してくるよ");
            list.Add("アイテムに擬態している敵が出ることもあるよ");
            list.Add("扉に擬態している敵が出ることもあるよ");
            list.Add("おばけはすぐ消えるよ");
            list.Add("おばけは見えたり消えたりするよ");
            list.Add("おばけは見えていなくても接触時にダメージを\n与えてくるよ！気をつけよう");
            list.Add("空中に浮いてる敵は時折弾を３連続で撃つよ");
            list.Add("緑の棒人間は攻撃前のみ前方の攻撃を防御するよ");
            list.Add("緑の棒人間は攻撃前のみこちらの方を向いてくるよ");
            list.Add("緑の棒人間に近づくと攻撃してくるよ\nこの時防御していないよ");
            list.Add("緑の棒人間には回転斬りが効果的！");
            list.Add("巨大スライムは耐久力が高い");
            list.Add("巨大スライムには回転斬りが効果的！");
            list.Add("感想くれると\n作者が喜びすぎて激しくむせび泣くよきっと");
            list.Add("プレイ動画をアップロードすると\n作者が喜びすぎて激しくむせび泣くよきっと");
            list.Add("Windows7以外でも遊べるかもよ");
            list.Add("パソコンに顔を近づけすぎないようにして遊ぼう");
            list.Add("疲れたら休んだほうがいいよ");
            list.Add("ドラクエを知っている人も知らない人も\nこのゲームを楽しめるかどうかは作者にはわからないよ");
            list.Add("このゲームで人生が狂ったとしても責任取れないよ");
            list.Add("マンネリと言っても作者は気にしないよ多分ね");
            list.Add("つまらなくても作者は気にしないよ多分ね");
            list.Add("画像のアニメーションさえないクソゲー");
            list.Add("こんなクソゲーで遊ぶくらいなら\n他のゲームを遊んだほうがいいと思うよ");
            list.Add("作者はSuper House Of Dead Ninjasが好きだよ");
            list.Add("21作目のゲームだよ");
            list.Add("おなかすきました");
            list.Add("作者はチョコが大好物だよ\nだから何だと言う");
            list.Add("作者はポテチが大好物だよ\nだから何だと言う");
            list.Add("ランダムメッセージを表示する\n予定なかったよ当初は");

            // GetNum(list.Count) returns 0 to Count - 1, which is 0 to 101 with 102 entries, so
            // the index never passes the end of the list.
            return list[Randomizer.GetNum(list.Count)];
        }
    }
}

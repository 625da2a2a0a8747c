/*
 * Runs an on-screen integer calculator. CalculatorInput receives each key code as a string. It
 * builds the first operand in value_now or, once an operator is stored in mode, the second operand
 * in temp_value, and it redraws the digit sprites after each change. CalculatorAction combines the
 * two operands by mode, writes the result back into value_now and locks keys 0 to 10 and 15 until
 * an operator or clear is pressed. Results that are negative, fractional, longer than the display
 * or divided by zero go to CalculatorError, which blanks the state and leaves only key 16
 * pressable; CalculatorClear undoes all of this.
 */
using UnityEngine;

public class Calculator : MonoBehaviour {

	// 桁数
	int digit;

	// 計算機キー
	public GameObject[] calculator_key;

	// 計算機の数字
	public GameObject[] calculator_num;

	// 計算機のエラー
	public GameObject calculator_error;

	// 入力桁数
	int input_digit;

	// 入力時の値
	string value_now = string.Empty;
	
	// 一時的に入力する値
	string temp_value = string.Empty;

	// 選択したキー
	string mode = string.Empty;

	/// <summary>
	/// The display length comes from the number of digit sprites, so with eight sprites each
	/// operand and each result may have at most eight characters.
	/// </summary>
	void Start () {
		// 桁数取得
		digit = calculator_num.Length;
	}
	
	// テンキー操作
	public void CalculatorInput(string num_str){
		AudioController.Stop ("tenkey");
		AudioController.Play ("calculator");
		// Codes 0 to 10 count as digit entries; codes 11 to 16 fail the num < 11 tests and are
		// handled only by the key switch below.
		int num = 0;
		// Intに変更
		int.TryParse (num_str, out num);

		// 数字が押された時
		if (num < 11 && value_now.Length < digit &&  mode == string.Empty) {
			// 入力桁数チェック
			value_now = value_now + num_str;

			// 表示を変更
			// 一度全部消す
			for(int i=0; i<calculator_num.Length; i++){
				calculator_num[i].GetComponent<SpriteRenderer>().enabled = false;
			}

			// Digits are drawn from the right: character i goes to sprite (length-1)-i. For "123"
			// the 3 lands on sprite 0, the 2 on sprite 1 and the 1 on sprite 2, and sprites past
			// the length stay hidden by the loop above.
			for(int i=0; i<value_now.Length; i++){
				int change_num = 0;
				string temp = string.Empty;
				// Each character is parsed on its own to pick the frame passed to ChangeNum.
				temp = string.Empty + value_now[i];
				int.TryParse(temp, out change_num);
				// 数字を変更
				calculator_num[(value_now.Length-1)-i].GetComponent<SpriteController>().ChangeNum(change_num);
				// 表示
				calculator_num[(value_now.Length-1)-i].GetComponent<SpriteRenderer>().enabled = true;
			}
		} else if (num < 11 && temp_value.Length < digit &&  mode != string.Empty) {
			// 数字が押された時
			// 入力桁数チェック
			temp_value = temp_value + num_str;
			
			// 表示を変更
			// 一度全部消す
			for(int i=0; i<calculator_num.Length; i++){
				calculator_num[i].GetComponent<SpriteRenderer>().enabled = false;
			}
			
			// This is the same right-aligned drawing as above, but for the second operand, so
			// after an operator the display shows only what is being typed.
			for(int i=0; i<temp_value.Length; i++){
				int change_num = 0;
				string temp = string.Empty;
				temp = string.Empty + temp_value[i];
				int.TryParse(temp, out change_num);
				// 数字を変更
				calculator_num[(temp_value.Length-1)-i].GetComponent<SpriteController>().ChangeNum(change_num);
				// 表示
				calculator_num[(temp_value.Length-1)-i].GetComponent<SpriteRenderer>().enabled = true;
			}
		}

		// キーアクション
		switch (num) {
		// Operator keys 11 to 14 share one pattern. With an operator set but no second number yet,
		// the new key just replaces mode, so 2 + × multiplies.
		case 11:
			// 足し算
			// 計算
			if(mode != string.Empty && temp_value != string.Empty){
				// Pressing an operator after a pending operator and its second number works out the
				// pending result first, so 2 + 3 × gives 5 before the multiply starts.
				CalculatorAction();
				// An error keeps its locked keys.
				if(calculator_error.activeSelf) break;
			}
			mode = "add";
			// キーを全て押せる状態に変更
			for(int i=0; i<11; i++){
				// CalculatorAction locks these keys after each result, and choosing an operator
				// unlocks them so the second operand can be typed.
				calculator_key[i].GetComponent<Collider>().enabled = true;
			}
			calculator_key[15].GetComponent<Collider>().enabled = true;
			break;
		case 12:
			// 引き算
			if(mode != string.Empty && temp_value != string.Empty){
				// Same chained evaluation as the add key.
				CalculatorAction();
				if(calculator_error.activeSelf) break;
			}
			mode = "sub";
			// キーを全て押せる状態に変更
			for(int i=0; i<11; i++){
				calculator_key[i].GetComponent<Collider>().enabled = true;
			}
			calculator_key[15].GetComponent<Collider>().enabled = true;
			break;
		case 13:
			// 掛け算
			if(mode != string.Empty && temp_value != string.Empty){
				CalculatorAction();
				if(calculator_error.activeSelf) break;
			}
			mode = "multi";
			// キーを全て押せる状態に変更
			for(int i=0; i<11; i++){
				calculator_key[i].GetComponent<Collider>().enabled = true;
			}
			calculator_key[15].GetComponent<Collider>().enabled = true;
			break;
		case 14:
			// 割り算
			if(mode != string.Empty && temp_value != string.Empty){
				CalculatorAction();
				if(calculator_error.activeSelf) break;
			}
			mode = "div";
			// キーを全て押せる状態に変更
			for(int i=0; i<11; i++){
				calculator_key[i].GetComponent<Collider>().enabled = true;
			}
			calculator_key[15].GetComponent<Collider>().enabled = true;
			break;
		// With an operator set but no second number, the empty temp_value parses as 0, so 5 + =
		// gives 5 and 5 ÷ = raises the division error. With mode already empty, value_now is left
		// as it is but is still redrawn and the digit keys are locked.
		case 15:
			// イコール
			CalculatorAction();
			// An operator pressed next goes on from the result.
			mode = string.Empty;
			break;
		case 16:
			// クリア
			CalculatorClear ();
			break;
		}
	}
	
	// 計算アクション
	void CalculatorAction(){
		int temp = 0;
		int temp_2 = 0;
		// 値を数値へ変更
		int.TryParse (value_now, out temp);
		int.TryParse (temp_value, out temp_2);


		// カリクレータの処理
		switch (mode) {
		// Each case turns the result into a string and checks its length against digit: with digit
		// 8, 99999999 + 1 gives 100000000, nine characters, which is an error.
		case "add":
			string result_add = string.Empty + (temp + temp_2);
			if(result_add.Length <= digit){
				value_now = result_add;
			}else{
				CalculatorError();
			}
			break;
		case "sub":
			// A negative result is an error even if it would fit, so 3 − 5 fails while 5 − 3 gives
			// 2.
			string result_sub = string.Empty + (temp - temp_2);
			if(result_sub.Length <= digit && temp-temp_2 >= 0){
				value_now = result_sub;
			}else{
				CalculatorError();
			}
			break;
		case "multi":
			// Multiplying as long keeps a large product, such as 99999 × 99999 = 9999800001, from
			// wrapping around in int before the length check.
			string result_multi = string.Empty + ((long)temp * temp_2);
			if(result_multi.Length <= digit){
				value_now = result_multi;
			}else{
				CalculatorError();
			}
			break;
		case "div":
			// ゼロ除算はエラー
			if(temp_2 == 0){
				// Integer division by zero would throw, so this leaves the switch before any
				// quotient is computed.
				CalculatorError();
				break;
			}
			string result_div = string.Empty + (temp / temp_2);
			// Only exact quotients are kept: 8 ÷ 2 shows 4, but 7 ÷ 2 leaves a remainder and goes
			// to CalculatorError.
			if(result_div.Length <= digit && temp % temp_2 == 0){
				value_now = result_div;
			}else{
				CalculatorError();
			}
			break;
		}

		// This block runs after errors too. CalculatorError has already emptied value_now, so the
		// redraw then shows nothing and the locks below repeat ones already set.
		temp_value = string.Empty;
		// 表示を変更
		// 一度全部消す
		for(int i=0; i<calculator_num.Length; i++){
			calculator_num[i].GetComponent<SpriteRenderer>().enabled = false;
		}
		
		for(int i=0; i<value_now.Length; i++){
			int change_num = 0;
			string str = string.Empty;
			str = string.Empty + value_now[i];
			int.TryParse(str, out change_num);
			// 数字を変更
			calculator_num[(value_now.Length-1)-i].GetComponent<SpriteController>().ChangeNum(change_num);
			// 表示
			calculator_num[(value_now.Length-1)-i].GetComponent<SpriteRenderer>().enabled = true;
		}
		// 数字キーとイコールキーを押せないようにロック
		for(int i=0; i<11; i++){
			// Operator and clear keys are not touched here, so the next entry has to start with an
			// operator, which chains from the result, or with clear.
			calculator_key[i].GetComponent<Collider>().enabled = false;
		}
		calculator_key[15].GetComponent<Collider>().enabled = false;
	}
	
	// 計算機クリア
	void CalculatorClear () {
		// 値を全て削除
		value_now = string.Empty;
		temp_value = string.Empty;
		// 演算子を削除
		mode = string.Empty;
		for (int i=0; i<calculator_num.Length; i++) {
			calculator_num[i].GetComponent<SpriteRenderer> ().enabled = false;
		}
		// 全てのキーを押せる状態に戻す
		for (int i=0; i<calculator_key.Length; i++) {
			// Clear re-enables every key, including those CalculatorError disabled.
			calculator_key[i].GetComponent<Collider>().enabled = true;
		}
		// エラーキーオフ
		calculator_error.SetActive (false);
	}
	
	// エラー処理
	void CalculatorError(){
		// 値を全て削除
		value_now = string.Empty;
		temp_value = string.Empty;
		// 演算子を削除
		mode = string.Empty;
		for (int i=0; i<calculator_num.Length; i++) {
			calculator_num[i].GetComponent<SpriteRenderer> ().enabled = false;
		}
		// 全てのキーを押せないようにする
		for (int i=0; i<calculator_key.Length; i++) {
			calculator_key[i].GetComponent<Collider>().enabled = false;
		}
		// エラーキーオン
		calculator_error.SetActive (true);
		// Every key is locked first and key 16 is re-enabled afterwards, so that key is the only
		// way out of an error.
		calculator_key[16].GetComponent<Collider>().enabled = true;
	}
}

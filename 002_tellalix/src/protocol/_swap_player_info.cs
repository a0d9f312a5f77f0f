/*
 * Defines six message classes that all implement IObjectBase the same way: a fixed set of private
 * fields, one static TypeInfo per class, and copy, size and stream methods over those fields.
 * Serialize writes the fields one after another through SpringCat.NET.Wave.Internal, and
 * Deserialize reads them back in the same order, so Size, Serialize and Deserialize must change
 * together whenever a field is added, removed or reordered. CopyFrom empties the target with Clear
 * and then calls MergeFrom, which moves each field across through the public getters and setters.
 * Clone and the copy constructors reuse MergeFrom on a fresh instance. The two nickname classes
 * also carry a short-to-string table, written as an entry count followed by key/value pairs.
 */
using System.Collections.Generic;
using SpringCat.NET.Wave;
using System.IO;


#region enum



#endregion enum

#region protocol
namespace tellalix.protocol {
// * 
// * 튜토리얼 건너뛰기 응답
// 
public class gc_ls_player_tutorial_skip_ans:IObjectBase {
  // *
  // * 응답 코드
  // 
  private short result_ = 0;
  // *
  // * 응답 정보
  // 
  private player_answer_info answerInfo_ = new player_answer_info();
  // *
  // * 플레이어 전체 차량 정보
  // 
  private player_car_table_info carTableInfo_ = new player_car_table_info();

  /// <summary>
  /// Holds a short result code, an answer-info object and a car-table object; the parameterless
  /// constructor keeps the field initializer values, result 0 and freshly built inner objects.
  /// </summary>
  public gc_ls_player_tutorial_skip_ans() {
  }

  /// <summary>
  /// Field initializers run first, then MergeFrom overwrites every field from the source; a null
  /// source fails at the first getter call inside MergeFrom.
  /// </summary>
  public gc_ls_player_tutorial_skip_ans(gc_ls_player_tutorial_skip_ans from) {
    MergeFrom(from);
  }

  /// <summary>
  /// Created once for the class and shared by every instance; StaticTypeInfo and RuntimeTypeInfo
  /// both return this same object.
  /// </summary>
  static TypeInfo gc_ls_player_tutorial_skip_ansTypeInfo_ = new TypeInfo(73096483, 1, "tellalix.protocol.gc_ls_player_tutorial_skip_ans");
  public static TypeInfo StaticTypeInfo() {
    return gc_ls_player_tutorial_skip_ansTypeInfo_;
  }

  public TypeInfo RuntimeTypeInfo() {
    return StaticTypeInfo();
  }

  /// <summary>
  /// Returns an empty instance of the same class, unlike Clone, which carries the field values
  /// over.
  /// </summary>
  public IObjectBase NewInstance() {
    return new gc_ls_player_tutorial_skip_ans();
  }

  public IObjectBase Clone() {
    return new gc_ls_player_tutorial_skip_ans(this);
  }

  /// <summary>
  /// The short goes back to 0, and the inner objects are cleared in place rather than replaced.
  /// </summary>
  public void Clear() {
    result_ = 0;
    answerInfo_.Clear();
    carTableInfo_.Clear();
    return;
  }

  /// <summary>
  /// Checks no field and returns true for any state, including a freshly cleared one.
  /// </summary>
  public bool Initialized() {

    return true;
  }

  /// <summary>
  /// Adds the library's size for each of the three fields Serialize writes; a field added to
  /// Serialize must also be counted here.
  /// </summary>
  public int Size() {
    int size = 0;
    size += SpringCat.NET.Wave.Internal.Size(result_);
    size += SpringCat.NET.Wave.Internal.Size(answerInfo_);
    size += SpringCat.NET.Wave.Internal.Size(carTableInfo_);
    return size;
  }

  /// <summary>
  /// The direct cast throws InvalidCastException for another message type before anything is
  /// cleared.
  /// </summary>
  public void CopyFrom(IObjectBase from) {
    CopyFrom((gc_ls_player_tutorial_skip_ans)from);
  }

  /// <summary>
  /// The self check matters here: without it Clear would empty this object and MergeFrom would then
  /// copy the emptied values back. A null source passes the check, so Clear runs and MergeFrom then
  /// throws, leaving this object cleared.
  /// </summary>
  public void CopyFrom(gc_ls_player_tutorial_skip_ans from) {
    if(from == this)
      return;
    Clear();
    MergeFrom(from);
  }

  public void MergeFrom(IObjectBase from) {
    MergeFrom((gc_ls_player_tutorial_skip_ans)from);
  }

  /// <summary>
  /// Each value goes through its setter as the source's getter returns it, with no Clone call;
  /// merging an object into itself does nothing.
  /// </summary>
  public void MergeFrom(gc_ls_player_tutorial_skip_ans from) {
    if(from == this)
      return;
    SetResult(from.GetResult());
    SetAnswerInfo(from.GetAnswerInfo());
    SetCarTableInfo(from.GetCarTableInfo());
  }

  /// <summary>
  /// Wire order is result, answer info, car table, the same order Deserialize reads. The first
  /// failing write returns false at once, and bytes already written for earlier fields stay in the
  /// stream.
  /// </summary>
  public bool Serialize(Stream stream) {
    BinaryWriter write = new BinaryWriter(stream);
    if(!SpringCat.NET.Wave.Internal.Serialize(write, result_)) {
      return false;
    }
    if(!SpringCat.NET.Wave.Internal.Serialize(write, answerInfo_)) {
      return false;
    }
    if(!SpringCat.NET.Wave.Internal.Serialize(write, carTableInfo_)) {
      return false;
    }
    return true;
  }

  /// <summary>
  /// Reads into the existing fields without clearing first; when a read fails, false is returned
  /// and the fields read before it already hold their new values.
  /// </summary>
  public bool Deserialize(Stream stream) {
    BinaryReader read = new BinaryReader(stream);
    if(!SpringCat.NET.Wave.Internal.Deserialize(read, out result_)) {
      return false;
    }
    if(!SpringCat.NET.Wave.Internal.Deserialize(read, answerInfo_)) {
      return false;
    }
    if(!SpringCat.NET.Wave.Internal.Deserialize(read, carTableInfo_)) {
      return false;
    }
    return true;
  }

  public short GetResult() {
    return result_;
  }

  public void SetResult(short value) {
    result_ = value;
  }

  public player_answer_info GetAnswerInfo() {
    return answerInfo_;
  }

  public void SetAnswerInfo(player_answer_info value) {
    answerInfo_ = value;
  }

  public player_car_table_info GetCarTableInfo() {
    return carTableInfo_;
  }

  public void SetCarTableInfo(player_car_table_info value) {
    carTableInfo_ = value;
  }

}// end of class gc_ls_player_tutorial_skip_ans
}// end of namespace tellalix.protocol
#endregion protocol
#region protocol
namespace tellalix.protocol {
// * 
// * 플레이어 정보
// 
public class gc_ls_player_profile_req:IObjectBase {
  // *
  // * 요청 정보
  // 
  private player_request_info requestInfo_ = new player_request_info();
  // *
  // * 플레이어 번호
  // 
  private long playerNo_ = 0L;
  // *
  // * 플레이어 경제 정보
  // 
  private player_money_info moneyInfo_ = new player_money_info();

  /// <summary>
  /// Request holding request info, a long player number starting at 0, and money info.
  /// </summary>
  public gc_ls_player_profile_req() {
  }

  /// <summary>
  /// Same copy path as the other classes: initializers, then MergeFrom from the source.
  /// </summary>
  public gc_ls_player_profile_req(gc_ls_player_profile_req from) {
    MergeFrom(from);
  }

  static TypeInfo gc_ls_player_profile_reqTypeInfo_ = new TypeInfo(109960081, 1, "tellalix.protocol.gc_ls_player_profile_req");
  public static TypeInfo StaticTypeInfo() {
    return gc_ls_player_profile_reqTypeInfo_;
  }

  public TypeInfo RuntimeTypeInfo() {
    return StaticTypeInfo();
  }

  public IObjectBase NewInstance() {
    return new gc_ls_player_profile_req();
  }

  public IObjectBase Clone() {
    return new gc_ls_player_profile_req(this);
  }

  /// <summary>
  /// The long is reset to 0L; the two inner objects are cleared in place.
  /// </summary>
  public void Clear() {
    requestInfo_.Clear();
    playerNo_ = 0L;
    moneyInfo_.Clear();
    return;
  }

  public bool Initialized() {

    return true;
  }

  /// <summary>
  /// Counts the same three fields, in the same order, that Serialize writes.
  /// </summary>
  public int Size() {
    int size = 0;
    size += SpringCat.NET.Wave.Internal.Size(requestInfo_);
    size += SpringCat.NET.Wave.Internal.Size(playerNo_);
    size += SpringCat.NET.Wave.Internal.Size(moneyInfo_);
    return size;
  }

  public void CopyFrom(IObjectBase from) {
    CopyFrom((gc_ls_player_profile_req)from);
  }

  /// <summary>
  /// Guards against self-copy, which would otherwise clear this object before reading from it.
  /// </summary>
  public void CopyFrom(gc_ls_player_profile_req from) {
    if(from == this)
      return;
    Clear();
    MergeFrom(from);
  }

  public void MergeFrom(IObjectBase from) {
    MergeFrom((gc_ls_player_profile_req)from);
  }

  /// <summary>
  /// Copies request info, player number and money info through the setters; self-merge does
  /// nothing.
  /// </summary>
  public void MergeFrom(gc_ls_player_profile_req from) {
    if(from == this)
      return;
    SetRequestInfo(from.GetRequestInfo());
    SetPlayerNo(from.GetPlayerNo());
    SetMoneyInfo(from.GetMoneyInfo());
  }

  /// <summary>
  /// Wire order is request info, player number, money info; Deserialize must read in this order.
  /// </summary>
  public bool Serialize(Stream stream) {
    BinaryWriter write = new BinaryWriter(stream);
    if(!SpringCat.NET.Wave.Internal.Serialize(write, requestInfo_)) {
      return false;
    }
    if(!SpringCat.NET.Wave.Internal.Serialize(write, playerNo_)) {
      return false;
    }
    if(!SpringCat.NET.Wave.Internal.Serialize(write, moneyInfo_)) {
      return false;
    }
    return true;
  }

  /// <summary>
  /// Fills the existing fields in the order Serialize wrote them; a failed read returns false with
  /// earlier fields already overwritten.
  /// </summary>
  public bool Deserialize(Stream stream) {
    BinaryReader read = new BinaryReader(stream);
    if(!SpringCat.NET.Wave.Internal.Deserialize(read, requestInfo_)) {
      return false;
    }
    if(!SpringCat.NET.Wave.Internal.Deserialize(read, out playerNo_)) {
      return false;
    }
    if(!SpringCat.NET.Wave.Internal.Deserialize(read, moneyInfo_)) {
      return false;
    }
    return true;
  }

  public player_request_info GetRequestInfo() {
    return requestInfo_;
  }

  public void SetRequestInfo(player_request_info value) {
    requestInfo_ = value;
  }

  public long GetPlayerNo() {
    return playerNo_;
  }

  public void SetPlayerNo(long value) {
    playerNo_ = value;
  }

  public player_money_info GetMoneyInfo() {
    return moneyInfo_;
  }

  public void SetMoneyInfo(player_money_info value) {
    moneyInfo_ = value;
  }

}// end of class gc_ls_player_profile_req
}// end of namespace tellalix.protocol
#endregion protocol
#region protocol
namespace tellalix.protocol {
// * 
// * 플레이어 정보
// 
public class gc_ls_player_profile_ans:IObjectBase {
  // *
  // * 응답 코드
  // 
  private short result_ = 0;
  // *
  // * 응답 정보
  // 
  private player_answer_info answerInfo_ = new player_answer_info();
  // *
  // * 플레이어 번호
  // 
  private long playerNo_ = 0L;
  // *
  // * 플레이어 프로필 정보
  // 
  private player_profile info_ = new player_profile();

  /// <summary>
  /// Answer holding a result code, answer info, a long player number and a profile object, all at
  /// their initial values here.
  /// </summary>
  public gc_ls_player_profile_ans() {
  }

  public gc_ls_player_profile_ans(gc_ls_player_profile_ans from) {
    MergeFrom(from);
  }

  static TypeInfo gc_ls_player_profile_ansTypeInfo_ = new TypeInfo(109962499, 1, "tellalix.protocol.gc_ls_player_profile_ans");
  public static TypeInfo StaticTypeInfo() {
    return gc_ls_player_profile_ansTypeInfo_;
  }

  public TypeInfo RuntimeTypeInfo() {
    return StaticTypeInfo();
  }

  public IObjectBase NewInstance() {
    return new gc_ls_player_profile_ans();
  }

  public IObjectBase Clone() {
    return new gc_ls_player_profile_ans(this);
  }

  /// <summary>
  /// Both numbers go back to zero; answer info and profile are cleared in place.
  /// </summary>
  public void Clear() {
    result_ = 0;
    answerInfo_.Clear();
    playerNo_ = 0L;
    info_.Clear();
    return;
  }

  public bool Initialized() {

    return true;
  }

  /// <summary>
  /// Sums four field sizes in the same order Serialize writes them.
  /// </summary>
  public int Size() {
    int size = 0;
    size += SpringCat.NET.Wave.Internal.Size(result_);
    size += SpringCat.NET.Wave.Internal.Size(answerInfo_);
    size += SpringCat.NET.Wave.Internal.Size(playerNo_);
    size += SpringCat.NET.Wave.Internal.Size(info_);
    return size;
  }

  public void CopyFrom(IObjectBase from) {
    CopyFrom((gc_ls_player_profile_ans)from);
  }

  /// <summary>
  /// The self check keeps Clear from wiping the data that MergeFrom would then read.
  /// </summary>
  public void CopyFrom(gc_ls_player_profile_ans from) {
    if(from == this)
      return;
    Clear();
    MergeFrom(from);
  }

  public void MergeFrom(IObjectBase from) {
    MergeFrom((gc_ls_player_profile_ans)from);
  }

  /// <summary>
  /// Copies all four fields through the setters; self-merge does nothing.
  /// </summary>
  public void MergeFrom(gc_ls_player_profile_ans from) {
    if(from == this)
      return;
    SetResult(from.GetResult());
    SetAnswerInfo(from.GetAnswerInfo());
    SetPlayerNo(from.GetPlayerNo());
    SetInfo(from.GetInfo());
  }

  /// <summary>
  /// Wire order is result, answer info, player number, profile.
  /// </summary>
  public bool Serialize(Stream stream) {
    BinaryWriter write = new BinaryWriter(stream);
    if(!SpringCat.NET.Wave.Internal.Serialize(write, result_)) {
      return false;
    }
    if(!SpringCat.NET.Wave.Internal.Serialize(write, answerInfo_)) {
      return false;
    }
    if(!SpringCat.NET.Wave.Internal.Serialize(write, playerNo_)) {
      return false;
    }
    if(!SpringCat.NET.Wave.Internal.Serialize(write, info_)) {
      return false;
    }
    return true;
  }

  /// <summary>
  /// Reads the four fields back in write order; stops with false at the first failure, leaving
  /// earlier fields updated.
  /// </summary>
  public bool Deserialize(Stream stream) {
    BinaryReader read = new BinaryReader(stream);
    if(!SpringCat.NET.Wave.Internal.Deserialize(read, out result_)) {
      return false;
    }
    if(!SpringCat.NET.Wave.Internal.Deserialize(read, answerInfo_)) {
      return false;
    }
    if(!SpringCat.NET.Wave.Internal.Deserialize(read, out playerNo_)) {
      return false;
    }
    if(!SpringCat.NET.Wave.Internal.Deserialize(read, info_)) {
      return false;
    }
    return true;
  }

  public short GetResult() {
    return result_;
  }

  public void SetResult(short value) {
    result_ = value;
  }

  public player_answer_info GetAnswerInfo() {
    return answerInfo_;
  }

  public void SetAnswerInfo(player_answer_info value) {
    answerInfo_ = value;
  }

  public long GetPlayerNo() {
    return playerNo_;
  }

  public void SetPlayerNo(long value) {
    playerNo_ = value;
  }

  public player_profile GetInfo() {
    return info_;
  }

  public void SetInfo(player_profile value) {
    info_ = value;
  }

}// end of class gc_ls_player_profile_ans
}// end of namespace tellalix.protocol
#endregion protocol
#region protocol
namespace tellalix.protocol {
// * 
// * 닉네임 설정 요청
// 
public class gc_ls_player_set_nickname_req:IObjectBase {
  // *
  // * 요청 정보
  // 
  private player_request_info requestInfo_ = new player_request_info();
  /// <summary>
  /// One string per short key, so setting an existing key replaces its string.
  /// </summary>
  private Dictionary<short, string> textTable_ = new Dictionary<short, string>();
  // *
  // * 플레이어 경제 정보
  // 
  private player_money_info moneyInfo_ = new player_money_info();

  /// <summary>
  /// Starts with an empty table and freshly built request and money objects.
  /// </summary>
  public gc_ls_player_set_nickname_req() {
  }

  public gc_ls_player_set_nickname_req(gc_ls_player_set_nickname_req from) {
    MergeFrom(from);
  }

  static TypeInfo gc_ls_player_set_nickname_reqTypeInfo_ = new TypeInfo(199247745, 1, "tellalix.protocol.gc_ls_player_set_nickname_req");
  public static TypeInfo StaticTypeInfo() {
    return gc_ls_player_set_nickname_reqTypeInfo_;
  }

  public TypeInfo RuntimeTypeInfo() {
    return StaticTypeInfo();
  }

  public IObjectBase NewInstance() {
    return new gc_ls_player_set_nickname_req();
  }

  public IObjectBase Clone() {
    return new gc_ls_player_set_nickname_req(this);
  }

  /// <summary>
  /// Empties the table along with clearing the two inner objects.
  /// </summary>
  public void Clear() {
    requestInfo_.Clear();
    textTable_.Clear();
    moneyInfo_.Clear();
    return;
  }

  public bool Initialized() {

    return true;
  }

  /// <summary>
  /// The table costs a uint count prefix (4 bytes) plus a short (2 bytes) per key, plus the
  /// library's size for each string; with two entries that is 4 + 2 × 2 = 8 bytes plus both string
  /// sizes. These counts must match what Serialize writes for the count and keys.
  /// </summary>
  public int Size() {
    int size = 0;
    size += SpringCat.NET.Wave.Internal.Size(requestInfo_);
    size += sizeof(uint);
    size += sizeof(short) * textTable_.Count;
    foreach(KeyValuePair<short, string> v in textTable_) {
      size += SpringCat.NET.Wave.Internal.SizeUnicodeString(v.Value);
    }
    size += SpringCat.NET.Wave.Internal.Size(moneyInfo_);
    return size;
  }

  public void CopyFrom(IObjectBase from) {
    CopyFrom((gc_ls_player_set_nickname_req)from);
  }

  /// <summary>
  /// Clear matters more here: MergeFrom only adds or overwrites table entries, so keys held here
  /// but absent from the source would survive without it.
  /// </summary>
  public void CopyFrom(gc_ls_player_set_nickname_req from) {
    if(from == this)
      return;
    Clear();
    MergeFrom(from);
  }

  public void MergeFrom(IObjectBase from) {
    MergeFrom((gc_ls_player_set_nickname_req)from);
  }

  /// <summary>
  /// Copies the table entry by entry into this object's own dictionary instead of taking the source
  /// dictionary, so the two messages keep separate tables.
  /// </summary>
  public void MergeFrom(gc_ls_player_set_nickname_req from) {
    if(from == this)
      return;
    SetRequestInfo(from.GetRequestInfo());
    foreach(KeyValuePair<short, string> v in from.GetTextTable()) {
      SetTextTable(v.Key, v.Value);
    }
    SetMoneyInfo(from.GetMoneyInfo());
  }

  /// <summary>
  /// Layout is request info, a uint entry count, then each short key followed by its string, then
  /// money info. Entries go out in dictionary enumeration order; the reader does not depend on it
  /// because it re-inserts by key.
  /// </summary>
  public bool Serialize(Stream stream) {
    BinaryWriter write = new BinaryWriter(stream);
    if(!SpringCat.NET.Wave.Internal.Serialize(write, requestInfo_)) {
      return false;
    }
    // Count is never negative, so the cast to uint keeps its value.
    uint textTableSize = (uint)textTable_.Count;
    if(!SpringCat.NET.Wave.Internal.Serialize(write, textTableSize)) {
      return false;
    }
    foreach(KeyValuePair<short, string> v in textTable_) {
      if(!SpringCat.NET.Wave.Internal.Serialize(write, v.Key)) {
        return false;
      }
      if(!SpringCat.NET.Wave.Internal.SerializeUnicodeString(write, v.Value)) {
        return false;
      }
    }
    if(!SpringCat.NET.Wave.Internal.Serialize(write, moneyInfo_)) {
      return false;
    }
    return true;
  }

  /// <summary>
  /// The table is not emptied first: entries read are added to whatever it already held, and a key
  /// appearing twice in the stream keeps the later string.
  /// </summary>
  public bool Deserialize(Stream stream) {
    BinaryReader read = new BinaryReader(stream);
    if(!SpringCat.NET.Wave.Internal.Deserialize(read, requestInfo_)) {
      return false;
    }
    // The count read from the stream drives the loop; a count of 0 reads no pairs and goes
    // straight on to money info.
    uint textTableSize = 0;
    if(!SpringCat.NET.Wave.Internal.Deserialize(read, out textTableSize)) {
      return false;
    }
    for(uint textTableIndex = 0; textTableIndex < textTableSize; ++textTableIndex) {
      short textTableKey;
      if(!SpringCat.NET.Wave.Internal.Deserialize(read, out textTableKey)) {
        return false;
      }
      string textTableValue;
      if(!SpringCat.NET.Wave.Internal.DeserializeUnicodeString(read, out textTableValue)) {
        return false;
      }
      // Goes through the indexer, so a repeated key overwrites instead of throwing as
      // Dictionary.Add would.
      SetTextTable(textTableKey, textTableValue);
    }
    if(!SpringCat.NET.Wave.Internal.Deserialize(read, moneyInfo_)) {
      return false;
    }
    return true;
  }

  public player_request_info GetRequestInfo() {
    return requestInfo_;
  }

  public void SetRequestInfo(player_request_info value) {
    requestInfo_ = value;
  }

  /// <summary>
  /// Returns the live dictionary, so changes made through it change this message.
  /// </summary>
  public Dictionary<short, string> GetTextTable() {
    return textTable_;
  }

  /// <summary>
  /// Returns true and the string when the key exists, otherwise false with value set to null.
  /// </summary>
  public bool GetTextTable(short key, out string value) {
    return textTable_.TryGetValue(key, out value);
  }

  /// <summary>
  /// On a missing key TryGetValue assigns null to value, replacing the initial string.Empty, so
  /// this returns null rather than an empty string.
  /// </summary>
  public string GetTextTable(short key) {
    string value = string.Empty;
    textTable_.TryGetValue(key, out value);
    return value;
  }

  /// <summary>
  /// Adds the key or replaces its string.
  /// </summary>
  public void SetTextTable(short key, string value) {
    textTable_[key] = value;
  }

  public player_money_info GetMoneyInfo() {
    return moneyInfo_;
  }

  public void SetMoneyInfo(player_money_info value) {
    moneyInfo_ = value;
  }

}// end of class gc_ls_player_set_nickname_req
}// end of namespace tellalix.protocol
#endregion protocol
#region protocol
namespace tellalix.protocol {
// * 
// * 닉네임 설정 응답
// 
public class gc_ls_player_set_nickname_ans:IObjectBase {
  // *
  // * 응답 코드
  // 
  private short result_ = 0;
  // *
  // * 응답 정보
  // 
  private player_answer_info answerInfo_ = new player_answer_info();
  // *
  // * 플레이어 경제 정보
  // 
  private player_money_info moneyInfo_ = new player_money_info();
  /// <summary>
  /// Same keyed string table as the request, but declared last, so it comes after money info on the
  /// wire.
  /// </summary>
  private Dictionary<short, string> textTable_ = new Dictionary<short, string>();

  /// <summary>
  /// Starts with result 0, fresh inner objects and an empty table.
  /// </summary>
  public gc_ls_player_set_nickname_ans() {
  }

  public gc_ls_player_set_nickname_ans(gc_ls_player_set_nickname_ans from) {
    MergeFrom(from);
  }

  static TypeInfo gc_ls_player_set_nickname_ansTypeInfo_ = new TypeInfo(199260435, 1, "tellalix.protocol.gc_ls_player_set_nickname_ans");
  public static TypeInfo StaticTypeInfo() {
    return gc_ls_player_set_nickname_ansTypeInfo_;
  }

  public TypeInfo RuntimeTypeInfo() {
    return StaticTypeInfo();
  }

  public IObjectBase NewInstance() {
    return new gc_ls_player_set_nickname_ans();
  }

  public IObjectBase Clone() {
    return new gc_ls_player_set_nickname_ans(this);
  }

  /// <summary>
  /// Resets the result, clears both inner objects in place and empties the table.
  /// </summary>
  public void Clear() {
    result_ = 0;
    answerInfo_.Clear();
    moneyInfo_.Clear();
    textTable_.Clear();
    return;
  }

  public bool Initialized() {

    return true;
  }

  /// <summary>
  /// Counts result, answer info and money info, then the table's 4-byte count, 2 bytes per key and
  /// each string's size; the order matches Serialize.
  /// </summary>
  public int Size() {
    int size = 0;
    size += SpringCat.NET.Wave.Internal.Size(result_);
    size += SpringCat.NET.Wave.Internal.Size(answerInfo_);
    size += SpringCat.NET.Wave.Internal.Size(moneyInfo_);
    size += sizeof(uint);
    size += sizeof(short) * textTable_.Count;
    foreach(KeyValuePair<short, string> v in textTable_) {
      size += SpringCat.NET.Wave.Internal.SizeUnicodeString(v.Value);
    }
    return size;
  }

  public void CopyFrom(IObjectBase from) {
    CopyFrom((gc_ls_player_set_nickname_ans)from);
  }

  /// <summary>
  /// As in the request, Clear is what drops table keys the source lacks, since MergeFrom never
  /// removes entries.
  /// </summary>
  public void CopyFrom(gc_ls_player_set_nickname_ans from) {
    if(from == this)
      return;
    Clear();
    MergeFrom(from);
  }

  public void MergeFrom(IObjectBase from) {
    MergeFrom((gc_ls_player_set_nickname_ans)from);
  }

  /// <summary>
  /// Copies the three plain fields through setters, then adds or overwrites each source table entry
  /// in this object's dictionary.
  /// </summary>
  public void MergeFrom(gc_ls_player_set_nickname_ans from) {
    if(from == this)
      return;
    SetResult(from.GetResult());
    SetAnswerInfo(from.GetAnswerInfo());
    SetMoneyInfo(from.GetMoneyInfo());
    foreach(KeyValuePair<short, string> v in from.GetTextTable()) {
      SetTextTable(v.Key, v.Value);
    }
  }

  /// <summary>
  /// Wire order is result, answer info, money info, then the entry count and key/string pairs last,
  /// unlike the request, where the table sits between its two objects.
  /// </summary>
  public bool Serialize(Stream stream) {
    BinaryWriter write = new BinaryWriter(stream);
    if(!SpringCat.NET.Wave.Internal.Serialize(write, result_)) {
      return false;
    }
    if(!SpringCat.NET.Wave.Internal.Serialize(write, answerInfo_)) {
      return false;
    }
    if(!SpringCat.NET.Wave.Internal.Serialize(write, moneyInfo_)) {
      return false;
    }
    uint textTableSize = (uint)textTable_.Count;
    if(!SpringCat.NET.Wave.Internal.Serialize(write, textTableSize)) {
      return false;
    }
    foreach(KeyValuePair<short, string> v in textTable_) {
      if(!SpringCat.NET.Wave.Internal.Serialize(write, v.Key)) {
        return false;
      }
      if(!SpringCat.NET.Wave.Internal.SerializeUnicodeString(write, v.Value)) {
        return false;
      }
    }
    return true;
  }

  /// <summary>
  /// Reads the three fields, then the count and that many pairs, adding them to the existing table;
  /// duplicate keys keep the later string.
  /// </summary>
  public bool Deserialize(Stream stream) {
    BinaryReader read = new BinaryReader(stream);
    if(!SpringCat.NET.Wave.Internal.Deserialize(read, out result_)) {
      return false;
    }
    if(!SpringCat.NET.Wave.Internal.Deserialize(read, answerInfo_)) {
      return false;
    }
    if(!SpringCat.NET.Wave.Internal.Deserialize(read, moneyInfo_)) {
      return false;
    }
    uint textTableSize = 0;
    if(!SpringCat.NET.Wave.Internal.Deserialize(read, out textTableSize)) {
      return false;
    }
    for(uint textTableIndex = 0; textTableIndex < textTableSize; ++textTableIndex) {
      short textTableKey;
      if(!SpringCat.NET.Wave.Internal.Deserialize(read, out textTableKey)) {
        return false;
      }
      string textTableValue;
      if(!SpringCat.NET.Wave.Internal.DeserializeUnicodeString(read, out textTableValue)) {
        return false;
      }
      SetTextTable(textTableKey, textTableValue);
    }
    return true;
  }

  public short GetResult() {
    return result_;
  }

  public void SetResult(short value) {
    result_ = value;
  }

  public player_answer_info GetAnswerInfo() {
    return answerInfo_;
  }

  public void SetAnswerInfo(player_answer_info value) {
    answerInfo_ = value;
  }

  public player_money_info GetMoneyInfo() {
    return moneyInfo_;
  }

  public void SetMoneyInfo(player_money_info value) {
    moneyInfo_ = value;
  }

  /// <summary>
  /// Returns the live dictionary rather than a copy.
  /// </summary>
  public Dictionary<short, string> GetTextTable() {
    return textTable_;
  }

  public bool GetTextTable(short key, out string value) {
    return textTable_.TryGetValue(key, out value);
  }

  /// <summary>
  /// Returns null for a missing key, since TryGetValue overwrites the initial empty string.
  /// </summary>
  public string GetTextTable(short key) {
    string value = string.Empty;
    textTable_.TryGetValue(key, out value);
    return value;
  }

  /// <summary>
  /// Adds the key or replaces its string; used by both MergeFrom and Deserialize.
  /// </summary>
  public void SetTextTable(short key, string value) {
    textTable_[key] = value;
  }

}// end of class gc_ls_player_set_nickname_ans
}// end of namespace tellalix.protocol
#endregion protocol
#region protocol
namespace tellalix.protocol {
// * 
// * 플레이어 정보
// * // 주력 차량 변경 요청
public class gc_ls_player_lineup_car_req:IObjectBase {
  // *
  // * 요청 정보
  // 
  private player_request_info requestInfo_ = new player_request_info();
  // *
  // * 플레이어 경제 정보
  // 
  private player_money_info moneyInfo_ = new player_money_info();

  /// <summary>
  /// Request carrying only request info and money info, both freshly built here.
  /// </summary>
  public gc_ls_player_lineup_car_req() {
  }

  public gc_ls_player_lineup_car_req(gc_ls_player_lineup_car_req from) {
    MergeFrom(from);
  }

  static TypeInfo gc_ls_player_lineup_car_reqTypeInfo_ = new TypeInfo(128129185, 1, "tellalix.protocol.gc_ls_player_lineup_car_req");
  public static TypeInfo StaticTypeInfo() {
    return gc_ls_player_lineup_car_reqTypeInfo_;
  }

  public TypeInfo RuntimeTypeInfo() {
    return StaticTypeInfo();
  }

  public IObjectBase NewInstance() {
    return new gc_ls_player_lineup_car_req();
  }

  public IObjectBase Clone() {
    return new gc_ls_player_lineup_car_req(this);
  }

  /// <summary>
  /// Clears both inner objects in place.
  /// </summary>
  public void Clear() {
    requestInfo_.Clear();
    moneyInfo_.Clear();
    return;
  }

  public bool Initialized() {

    return true;
  }

  /// <summary>
  /// Sums the two field sizes that Serialize writes.
  /// </summary>
  public int Size() {
    int size = 0;
    size += SpringCat.NET.Wave.Internal.Size(requestInfo_);
    size += SpringCat.NET.Wave.Internal.Size(moneyInfo_);
    return size;
  }

  public void CopyFrom(IObjectBase from) {
    CopyFrom((gc_ls_player_lineup_car_req)from);
  }

  /// <summary>
  /// The self check stops Clear from emptying the source before it is read.
  /// </summary>
  public void CopyFrom(gc_ls_player_lineup_car_req from) {
    if(from == this)
      return;
    Clear();
    MergeFrom(from);
  }

  public void MergeFrom(IObjectBase from) {
    MergeFrom((gc_ls_player_lineup_car_req)from);
  }

  /// <summary>
  /// Copies both fields through the setters; self-merge does nothing.
  /// </summary>
  public void MergeFrom(gc_ls_player_lineup_car_req from) {
    if(from == this)
      return;
    SetRequestInfo(from.GetRequestInfo());
    SetMoneyInfo(from.GetMoneyInfo());
  }

  /// <summary>
  /// Wire order is request info then money info; Deserialize reads in the same order.
  /// </summary>
  public bool Serialize(Stream stream) {
    BinaryWriter write = new BinaryWriter(stream);
    if(!SpringCat.NET.Wave.Internal.Serialize(write, requestInfo_)) {
      return false;
    }
    if(!SpringCat.NET.Wave.Internal.Serialize(write, moneyInfo_)) {
      return false;
    }
    return true;
  }

  /// <summary>
  /// Fills both fields in write order and returns false at the first failed read.
  /// </summary>
  public bool Deserialize(Stream stream) {
    BinaryReader read = new BinaryReader(stream);
    if(!SpringCat.NET.Wave.Internal.Deserialize(read, requestInfo_)) {
      return false;
    }
    if(!SpringCat.NET.Wave.Internal.Deserialize(read, moneyInfo_)) {
      return false;
    }
    return true;
  }

  public player_request_info GetRequestInfo() {
    return requestInfo_;
  }

  public void SetRequestInfo(player_request_info value) {
    requestInfo_ = value;
  }

  public player_money_info GetMoneyInfo() {
    return moneyInfo_;
  }

  public void SetMoneyInfo(player_money_info value) {
    moneyInfo_ = value;
  }

}// end of class gc_ls_player_lineup_car_req
}// end of namespace tellalix.protocol
#endregion protocol

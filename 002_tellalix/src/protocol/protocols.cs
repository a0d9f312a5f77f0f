#pragma warning disable 1591

using System.IO;
using SpringCat.NET.Wave;

namespace tellalix.protocol
{
/// <summary>
/// Carries a short result code and two nested objects, one of type player_answer_info and one of
/// type clan_list_info, in that wire order.
/// </summary>
public class gc_ls_player_requested_join_clan_ans : IObjectBase
{
    // construct

    public gc_ls_player_requested_join_clan_ans()
    {
    }

    /// <summary>
    /// The field initializers have already run when MergeFrom is called, so every field starts with
    /// a fresh nested object. MergeFrom then replaces each of them with the value from the source.
    /// </summary>
    public gc_ls_player_requested_join_clan_ans(gc_ls_player_requested_join_clan_ans from)
    {
        MergeFrom(from);
    }

    // runtime info

    private static TypeInfo gc_ls_player_requested_join_clan_ansTypeInfo_ 
        = new TypeInfo(88025971, 1, "tellalix.protocol.gc_ls_player_requested_join_clan_ans");

    /// <summary>
    /// The static TypeInfo lets code look up a message's identity without an instance;
    /// RuntimeTypeInfo returns the same object through the interface.
    /// </summary>
    public static TypeInfo StaticTypeInfo() { return gc_ls_player_requested_join_clan_ansTypeInfo_; }
    public TypeInfo RuntimeTypeInfo() { return StaticTypeInfo(); }
    /// <summary>
    /// NewInstance gives an empty message of the same class, while Clone builds one through the
    /// copy constructor and so carries the source's field values.
    /// </summary>
    public IObjectBase NewInstance() { return new gc_ls_player_requested_join_clan_ans(); }
    public IObjectBase Clone() { return new gc_ls_player_requested_join_clan_ans(this); }

    // general methods

    public void Clear()
    {
        // The nested objects are emptied in place rather than replaced, so each field keeps a
        // non-null object after Clear.
        result_ = (short)0;
        answerInfo_.Clear();
        listInfo_.Clear();
    }

    public bool Initialized()
    {
        // No field is checked, so a freshly constructed or cleared message counts as ready to
        // send.
        return true;
    }

    public int Size()
    {
        int size = 0;

        // Terms are added in the same field order Serialize writes. A field added to Serialize
        // needs a matching term here, or the reported size will disagree with what is written.
        size += Internal.Size(result_);
        size += Internal.Size(answerInfo_);
        size += Internal.Size(listInfo_);

        return size;
    }

    public void CopyFrom(IObjectBase from)
    {
        // A source of another message class makes this cast throw InvalidCastException before
        // anything changes. A null source passes the cast and fails later, at the first getter in
        // MergeFrom.
        CopyFrom((gc_ls_player_requested_join_clan_ans)from);
    }

    public void CopyFrom(gc_ls_player_requested_join_clan_ans from)
    {
        // Without this guard, copying a message onto itself would clear it and then merge from the
        // now-empty fields.
        if (object.ReferenceEquals(from, this))
            return;

        // Clear runs first, so a null source still leaves this object reset when MergeFrom throws.
        Clear();
        MergeFrom(from);
    }

    public void MergeFrom(IObjectBase from)
    {
        MergeFrom((gc_ls_player_requested_join_clan_ans)from);
    }

    public void MergeFrom(gc_ls_player_requested_join_clan_ans from)
    {
        if (object.ReferenceEquals(from, this))
            return;

        // Each field is overwritten through its setter with whatever the source's getter returns.
        // The nested values are assigned, not merged field by field.
        SetResult(from.GetResult());
        SetAnswerInfo(from.GetAnswerInfo());
        SetListInfo(from.GetListInfo());
    }

    public bool Serialize(Stream stream)
    {
        // The writer is created over the caller's stream on every call, and bytes go to the stream
        // at its current position.
        BinaryWriter writer = new BinaryWriter(stream);

        // The wire layout is exactly this sequence of result, answer info and list info.
        // Deserialize must read the fields back in the same sequence.
        if (!Internal.Serialize(writer, result_))
            return false;
        if (!Internal.Serialize(writer, answerInfo_))
            return false;
        if (!Internal.Serialize(writer, listInfo_))
            return false;
        return true;
    }

    public bool Deserialize(Stream stream)
    {
        BinaryReader reader = new BinaryReader(stream);

        // The primitive is read through an out parameter, while the nested objects are filled in
        // place.
        if (!Internal.Deserialize(reader, out result_))
            return false;
        if (!Internal.Deserialize(reader, answerInfo_))
            return false;
        // An early false does not roll anything back. If reading stops at answerInfo_, result_
        // already holds the value read from the stream.
        if (!Internal.Deserialize(reader, listInfo_))
            return false;
        return true;
    }

    // getter and setter

    public short GetResult()
    {
        return result_;
    }
    public void SetResult(short value)
    {
        result_ = value;
    }

    public player_answer_info GetAnswerInfo()
    {
        return answerInfo_;
    }
    public void SetAnswerInfo(player_answer_info value)
    {
        answerInfo_ = value;
    }

    public clan_list_info GetListInfo()
    {
        return listInfo_;
    }
    public void SetListInfo(clan_list_info value)
    {
        listInfo_ = value;
    }

    // private

    private short result_;

    /// <summary>
    /// Initialized at declaration so that Clear, Size and Serialize have an object to work on even
    /// if no setter has been called.
    /// </summary>
    private player_answer_info answerInfo_ = new player_answer_info();

    private clan_list_info listInfo_ = new clan_list_info();
}


/// <summary>
/// Holds a player_request_info, then a player_money_info, then a long, in that order on the wire.
/// </summary>
public class gc_ls_player_join_clan_accept_req : IObjectBase
{
    // construct

    public gc_ls_player_join_clan_accept_req()
    {
    }

    public gc_ls_player_join_clan_accept_req(gc_ls_player_join_clan_accept_req from)
    {
        MergeFrom(from);
    }

    // runtime info

    private static TypeInfo gc_ls_player_join_clan_accept_reqTypeInfo_ 
        = new TypeInfo(232318289, 1, "tellalix.protocol.gc_ls_player_join_clan_accept_req");

    public static TypeInfo StaticTypeInfo() { return gc_ls_player_join_clan_accept_reqTypeInfo_; }
    public TypeInfo RuntimeTypeInfo() { return StaticTypeInfo(); }
    public IObjectBase NewInstance() { return new gc_ls_player_join_clan_accept_req(); }
    public IObjectBase Clone() { return new gc_ls_player_join_clan_accept_req(this); }

    // general methods

    public void Clear()
    {
        requestInfo_.Clear();
        moneyInfo_.Clear();
        // The long field returns to 0 while the two nested objects are emptied in place.
        requestPlayerNo_ = (long)0;
    }

    public bool Initialized()
    {
        return true;
    }

    public int Size()
    {
        int size = 0;

        size += Internal.Size(requestInfo_);
        size += Internal.Size(moneyInfo_);
        // The long is counted last here as well, in step with Serialize and Deserialize.
        size += Internal.Size(requestPlayerNo_);

        return size;
    }

    public void CopyFrom(IObjectBase from)
    {
        CopyFrom((gc_ls_player_join_clan_accept_req)from);
    }

    public void CopyFrom(gc_ls_player_join_clan_accept_req from)
    {
        // Same self-copy guard as the other classes; it keeps Clear from wiping the source before
        // MergeFrom reads it.
        if (object.ReferenceEquals(from, this))
            return;

        Clear();
        MergeFrom(from);
    }

    public void MergeFrom(IObjectBase from)
    {
        MergeFrom((gc_ls_player_join_clan_accept_req)from);
    }

    public void MergeFrom(gc_ls_player_join_clan_accept_req from)
    {
        if (object.ReferenceEquals(from, this))
            return;

        SetRequestInfo(from.GetRequestInfo());
        SetMoneyInfo(from.GetMoneyInfo());
        // The long is copied by value, so later changes to the source's number do not reach this
        // message.
        SetRequestPlayerNo(from.GetRequestPlayerNo());
    }

    public bool Serialize(Stream stream)
    {
        BinaryWriter writer = new BinaryWriter(stream);

        if (!Internal.Serialize(writer, requestInfo_))
            return false;
        if (!Internal.Serialize(writer, moneyInfo_))
            return false;
        // requestPlayerNo_ is declared first among the fields but written last. The wire order
        // comes from these statements, not from the declaration order.
        if (!Internal.Serialize(writer, requestPlayerNo_))
            return false;
        return true;
    }

    public bool Deserialize(Stream stream)
    {
        BinaryReader reader = new BinaryReader(stream);

        if (!Internal.Deserialize(reader, requestInfo_))
            return false;
        if (!Internal.Deserialize(reader, moneyInfo_))
            return false;
        // Reading the long last mirrors Serialize. If the two nested reads succeed but this one
        // fails, the nested objects are already filled while the method returns false.
        if (!Internal.Deserialize(reader, out requestPlayerNo_))
            return false;
        return true;
    }

    // getter and setter

    public player_request_info GetRequestInfo()
    {
        return requestInfo_;
    }
    public void SetRequestInfo(player_request_info value)
    {
        requestInfo_ = value;
    }

    public player_money_info GetMoneyInfo()
    {
        return moneyInfo_;
    }
    public void SetMoneyInfo(player_money_info value)
    {
        moneyInfo_ = value;
    }

    public long GetRequestPlayerNo()
    {
        return requestPlayerNo_;
    }
    public void SetRequestPlayerNo(long value)
    {
        requestPlayerNo_ = value;
    }

    // private

    private long requestPlayerNo_;

    private player_request_info requestInfo_ = new player_request_info();

    private player_money_info moneyInfo_ = new player_money_info();
}


/// <summary>
/// The widest message in the file: a result code, an answer info, a clan_member_list_info and a
/// clan_join_request_player_table_info.
/// </summary>
public class gc_ls_player_join_clan_accept_ans : IObjectBase
{
    // construct

    public gc_ls_player_join_clan_accept_ans()
    {
    }

    public gc_ls_player_join_clan_accept_ans(gc_ls_player_join_clan_accept_ans from)
    {
        MergeFrom(from);
    }

    // runtime info

    private static TypeInfo gc_ls_player_join_clan_accept_ansTypeInfo_ 
        = new TypeInfo(232315843, 1, "tellalix.protocol.gc_ls_player_join_clan_accept_ans");

    public static TypeInfo StaticTypeInfo() { return gc_ls_player_join_clan_accept_ansTypeInfo_; }
    public TypeInfo RuntimeTypeInfo() { return StaticTypeInfo(); }
    public IObjectBase NewInstance() { return new gc_ls_player_join_clan_accept_ans(); }
    public IObjectBase Clone() { return new gc_ls_player_join_clan_accept_ans(this); }

    // general methods

    public void Clear()
    {
        result_ = (short)0;
        answerInfo_.Clear();
        listInfo_.Clear();
        // All four fields are reset, including the fourth, which the shorter answer classes do not
        // have.
        requestListInfo_.Clear();
    }

    public bool Initialized()
    {
        return true;
    }

    public int Size()
    {
        int size = 0;

        size += Internal.Size(result_);
        size += Internal.Size(answerInfo_);
        size += Internal.Size(listInfo_);
        // The fourth term must stay last to match the write order below.
        size += Internal.Size(requestListInfo_);

        return size;
    }

    public void CopyFrom(IObjectBase from)
    {
        CopyFrom((gc_ls_player_join_clan_accept_ans)from);
    }

    public void CopyFrom(gc_ls_player_join_clan_accept_ans from)
    {
        if (object.ReferenceEquals(from, this))
            return;

        Clear();
        // Both the copy constructor and CopyFrom end up here. CopyFrom clears first; the
        // constructor relies on the field initializers instead.
        MergeFrom(from);
    }

    public void MergeFrom(IObjectBase from)
    {
        MergeFrom((gc_ls_player_join_clan_accept_ans)from);
    }

    public void MergeFrom(gc_ls_player_join_clan_accept_ans from)
    {
        if (object.ReferenceEquals(from, this))
            return;

        SetResult(from.GetResult());
        SetAnswerInfo(from.GetAnswerInfo());
        SetListInfo(from.GetListInfo());
        // requestListInfo_ is replaced through its setter like the other three fields.
        SetRequestListInfo(from.GetRequestListInfo());
    }

    public bool Serialize(Stream stream)
    {
        BinaryWriter writer = new BinaryWriter(stream);

        if (!Internal.Serialize(writer, result_))
            return false;
        if (!Internal.Serialize(writer, answerInfo_))
            return false;
        if (!Internal.Serialize(writer, listInfo_))
            return false;
        // If the third write fails, the fourth is never attempted, and the stream holds only the
        // bytes written before the failure.
        if (!Internal.Serialize(writer, requestListInfo_))
            return false;
        return true;
    }

    public bool Deserialize(Stream stream)
    {
        BinaryReader reader = new BinaryReader(stream);

        if (!Internal.Deserialize(reader, out result_))
            return false;
        if (!Internal.Deserialize(reader, answerInfo_))
            return false;
        if (!Internal.Deserialize(reader, listInfo_))
            return false;
        // The reader must find requestListInfo_ right after listInfo_. A message written by a
        // sender that omits it would make this read fail or pick up unrelated bytes.
        if (!Internal.Deserialize(reader, requestListInfo_))
            return false;
        return true;
    }

    // getter and setter

    public short GetResult()
    {
        return result_;
    }
    public void SetResult(short value)
    {
        result_ = value;
    }

    public player_answer_info GetAnswerInfo()
    {
        return answerInfo_;
    }
    public void SetAnswerInfo(player_answer_info value)
    {
        answerInfo_ = value;
    }

    public clan_member_list_info GetListInfo()
    {
        return listInfo_;
    }
    public void SetListInfo(clan_member_list_info value)
    {
        listInfo_ = value;
    }

    public clan_join_request_player_table_info GetRequestListInfo()
    {
        return requestListInfo_;
    }
    public void SetRequestListInfo(clan_join_request_player_table_info value)
    {
        requestListInfo_ = value;
    }

    // private

    private short result_;

    private player_answer_info answerInfo_ = new player_answer_info();

    /// <summary>
    /// Declared with the member-list type, unlike the clan_list_info field of the same name in
    /// gc_ls_player_requested_join_clan_ans.
    /// </summary>
    private clan_member_list_info listInfo_ = new clan_member_list_info();

    private clan_join_request_player_table_info requestListInfo_ = new clan_join_request_player_table_info();
}


/// <summary>
/// Two nested objects, player_request_info then player_money_info, and no result code or number.
/// </summary>
public class gc_ls_player_notice_message_req : IObjectBase
{
    // construct

    public gc_ls_player_notice_message_req()
    {
    }

    public gc_ls_player_notice_message_req(gc_ls_player_notice_message_req from)
    {
        MergeFrom(from);
    }

    // runtime info

    private static TypeInfo gc_ls_player_notice_message_reqTypeInfo_ 
        = new TypeInfo(111043681, 1, "tellalix.protocol.gc_ls_player_notice_message_req");

    public static TypeInfo StaticTypeInfo() { return gc_ls_player_notice_message_reqTypeInfo_; }
    public TypeInfo RuntimeTypeInfo() { return StaticTypeInfo(); }
    public IObjectBase NewInstance() { return new gc_ls_player_notice_message_req(); }
    public IObjectBase Clone() { return new gc_ls_player_notice_message_req(this); }

    // general methods

    public void Clear()
    {
        requestInfo_.Clear();
        // With no primitive fields, Clear only empties the two nested objects.
        moneyInfo_.Clear();
    }

    public bool Initialized()
    {
        return true;
    }

    public int Size()
    {
        // The total is just the two nested sizes, so it changes only as their contents change.
        int size = 0;

        size += Internal.Size(requestInfo_);
        size += Internal.Size(moneyInfo_);

        return size;
    }

    public void CopyFrom(IObjectBase from)
    {
        CopyFrom((gc_ls_player_notice_message_req)from);
    }

    public void CopyFrom(gc_ls_player_notice_message_req from)
    {
        if (object.ReferenceEquals(from, this))
            return;

        Clear();
        // After a self-copy is ruled out, Clear followed by MergeFrom leaves exactly the source's
        // two values in place.
        MergeFrom(from);
    }

    public void MergeFrom(IObjectBase from)
    {
        MergeFrom((gc_ls_player_notice_message_req)from);
    }

    public void MergeFrom(gc_ls_player_notice_message_req from)
    {
        if (object.ReferenceEquals(from, this))
            return;

        SetRequestInfo(from.GetRequestInfo());
        SetMoneyInfo(from.GetMoneyInfo());
    }

    public bool Serialize(Stream stream)
    {
        BinaryWriter writer = new BinaryWriter(stream);

        if (!Internal.Serialize(writer, requestInfo_))
            return false;
        if (!Internal.Serialize(writer, moneyInfo_))
            return false;
        // Only the nested objects are written. The class identity is held in TypeInfo and is not
        // written by this method.
        return true;
    }

    public bool Deserialize(Stream stream)
    {
        BinaryReader reader = new BinaryReader(stream);

        if (!Internal.Deserialize(reader, requestInfo_))
            return false;
        if (!Internal.Deserialize(reader, moneyInfo_))
            return false;
        // Both reads fill the existing nested objects, so any references taken earlier through the
        // getters see the new contents.
        return true;
    }

    // getter and setter

    public player_request_info GetRequestInfo()
    {
        return requestInfo_;
    }
    public void SetRequestInfo(player_request_info value)
    {
        requestInfo_ = value;
    }

    public player_money_info GetMoneyInfo()
    {
        return moneyInfo_;
    }
    public void SetMoneyInfo(player_money_info value)
    {
        moneyInfo_ = value;
    }

    // private

    private player_request_info requestInfo_ = new player_request_info();

    /// <summary>
    /// Starts non-null, like the request field above it.
    /// </summary>
    private player_money_info moneyInfo_ = new player_money_info();
}


/// <summary>
/// A result code, an answer info and a game_notice_info_list, in that order on the wire.
/// </summary>
public class gc_ls_player_notice_message_ans : IObjectBase
{
    // construct

    public gc_ls_player_notice_message_ans()
    {
    }

    public gc_ls_player_notice_message_ans(gc_ls_player_notice_message_ans from)
    {
        MergeFrom(from);
    }

    // runtime info

    private static TypeInfo gc_ls_player_notice_message_ansTypeInfo_ 
        = new TypeInfo(111041779, 1, "tellalix.protocol.gc_ls_player_notice_message_ans");

    public static TypeInfo StaticTypeInfo() { return gc_ls_player_notice_message_ansTypeInfo_; }
    public TypeInfo RuntimeTypeInfo() { return StaticTypeInfo(); }
    public IObjectBase NewInstance() { return new gc_ls_player_notice_message_ans(); }
    public IObjectBase Clone() { return new gc_ls_player_notice_message_ans(this); }

    // general methods

    public void Clear()
    {
        result_ = (short)0;
        answerInfo_.Clear();
        // The notice list is emptied in place rather than swapped for a new list.
        noticeInfoList_.Clear();
    }

    public bool Initialized()
    {
        return true;
    }

    public int Size()
    {
        int size = 0;

        size += Internal.Size(result_);
        size += Internal.Size(answerInfo_);
        // The list's contribution depends on its contents and is worked out by Internal.Size.
        size += Internal.Size(noticeInfoList_);

        return size;
    }

    public void CopyFrom(IObjectBase from)
    {
        CopyFrom((gc_ls_player_notice_message_ans)from);
    }

    public void CopyFrom(gc_ls_player_notice_message_ans from)
    {
        if (object.ReferenceEquals(from, this))
            return;

        Clear();
        MergeFrom(from);
    }

    public void MergeFrom(IObjectBase from)
    {
        MergeFrom((gc_ls_player_notice_message_ans)from);
    }

    public void MergeFrom(gc_ls_player_notice_message_ans from)
    {
        if (object.ReferenceEquals(from, this))
            return;

        SetResult(from.GetResult());
        SetAnswerInfo(from.GetAnswerInfo());
        // The list is assigned as a whole through its setter; its entries are not merged one by
        // one with any entries already present.
        SetNoticeInfoList(from.GetNoticeInfoList());
    }

    public bool Serialize(Stream stream)
    {
        BinaryWriter writer = new BinaryWriter(stream);

        if (!Internal.Serialize(writer, result_))
            return false;
        if (!Internal.Serialize(writer, answerInfo_))
            return false;
        if (!Internal.Serialize(writer, noticeInfoList_))
            return false;
        return true;
    }

    public bool Deserialize(Stream stream)
    {
        BinaryReader reader = new BinaryReader(stream);

        if (!Internal.Deserialize(reader, out result_))
            return false;
        if (!Internal.Deserialize(reader, answerInfo_))
            return false;
        // The list is read last, after the result code and the answer info.
        if (!Internal.Deserialize(reader, noticeInfoList_))
            return false;
        return true;
    }

    // getter and setter

    public short GetResult()
    {
        return result_;
    }
    public void SetResult(short value)
    {
        result_ = value;
    }

    public player_answer_info GetAnswerInfo()
    {
        return answerInfo_;
    }
    public void SetAnswerInfo(player_answer_info value)
    {
        answerInfo_ = value;
    }

    public game_notice_info_list GetNoticeInfoList()
    {
        return noticeInfoList_;
    }
    public void SetNoticeInfoList(game_notice_info_list value)
    {
        noticeInfoList_ = value;
    }

    // private

    private short result_;

    private player_answer_info answerInfo_ = new player_answer_info();

    /// <summary>
    /// Starts non-null, so Clear and Size work on a fresh instance.
    /// </summary>
    private game_notice_info_list noticeInfoList_ = new game_notice_info_list();
}


/// <summary>
/// Has the same two fields and the same wire layout as gc_ls_player_notice_message_req. It differs
/// only in its class name and the TypeInfo it reports.
/// </summary>
public class gc_ls_player_event_polling_req : IObjectBase
{
    // construct

    public gc_ls_player_event_polling_req()
    {
    }

    public gc_ls_player_event_polling_req(gc_ls_player_event_polling_req from)
    {
        MergeFrom(from);
    }

    // runtime info

    private static TypeInfo gc_ls_player_event_polling_reqTypeInfo_ 
        = new TypeInfo(212968737, 1, "tellalix.protocol.gc_ls_player_event_polling_req");

    public static TypeInfo StaticTypeInfo() { return gc_ls_player_event_polling_reqTypeInfo_; }
    public TypeInfo RuntimeTypeInfo() { return StaticTypeInfo(); }
    public IObjectBase NewInstance() { return new gc_ls_player_event_polling_req(); }
    /// <summary>
    /// Clone goes through the copy constructor, so the new message starts from the field
    /// initializers and then takes the source's two values.
    /// </summary>
    public IObjectBase Clone() { return new gc_ls_player_event_polling_req(this); }

    // general methods

    public void Clear()
    {
        requestInfo_.Clear();
        moneyInfo_.Clear();
    }

    public bool Initialized()
    {
        return true;
    }

    public int Size()
    {
        int size = 0;

        size += Internal.Size(requestInfo_);
        size += Internal.Size(moneyInfo_);

        return size;
    }

    public void CopyFrom(IObjectBase from)
    {
        CopyFrom((gc_ls_player_event_polling_req)from);
    }

    public void CopyFrom(gc_ls_player_event_polling_req from)
    {
        if (object.ReferenceEquals(from, this))
            return;

        Clear();
        // Clear runs before the merge, though MergeFrom then replaces both nested fields anyway.
        MergeFrom(from);
    }

    public void MergeFrom(IObjectBase from)
    {
        MergeFrom((gc_ls_player_event_polling_req)from);
    }

    public void MergeFrom(gc_ls_player_event_polling_req from)
    {
        if (object.ReferenceEquals(from, this))
            return;

        SetRequestInfo(from.GetRequestInfo());
        SetMoneyInfo(from.GetMoneyInfo());
    }

    public bool Serialize(Stream stream)
    {
        BinaryWriter writer = new BinaryWriter(stream);

        if (!Internal.Serialize(writer, requestInfo_))
            return false;
        if (!Internal.Serialize(writer, moneyInfo_))
            return false;
        // The bytes written are the same as for a gc_ls_player_notice_message_req holding the same
        // values.
        return true;
    }

    public bool Deserialize(Stream stream)
    {
        BinaryReader reader = new BinaryReader(stream);

        if (!Internal.Deserialize(reader, requestInfo_))
            return false;
        if (!Internal.Deserialize(reader, moneyInfo_))
            return false;
        // true means both nested objects were read. false means reading stopped at the first
        // nested read that failed.
        return true;
    }

    // getter and setter

    public player_request_info GetRequestInfo()
    {
        return requestInfo_;
    }
    public void SetRequestInfo(player_request_info value)
    {
        requestInfo_ = value;
    }

    public player_money_info GetMoneyInfo()
    {
        return moneyInfo_;
    }
    public void SetMoneyInfo(player_money_info value)
    {
        moneyInfo_ = value;
    }

    // private

    private player_request_info requestInfo_ = new player_request_info();

    /// <summary>
    /// Initialized so the message can be sized and serialized without any setter call.
    /// </summary>
    private player_money_info moneyInfo_ = new player_money_info();
}

} // namespace tellalix.protocol


#pragma warning restore 1591

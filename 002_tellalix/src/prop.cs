/*
 * Gives numeric short keys their names and offers the reverse lookup from a key value back to the
 * text of its name. Every public member is a compile-time short constant, so code that uses
 * prop.coin gets the literal 315 built in. KeyToString fills the private static names dictionary
 * on its first call, while that dictionary is empty, mapping each value to a string spelled like
 * its constant. Every later call just indexes that dictionary. Where two constants share a value,
 * the one registered later wins, and a key that was never registered makes the lookup throw.
 */
using System.Collections.Generic;

namespace tellalix
{
    /// <summary>
    /// A static class cannot be instantiated, so all members are reached through the type name, as
    /// in prop.coin. Each const is a short, whose range is -32768 to 32767. Every value declared
    /// here lies between 1 and 24300, so all of them fit, but a new key above 32767 would fail to
    /// compile as a short constant. Because the members are const, other assemblies that use them
    /// copy the number at compile time. They keep the old number until rebuilt if a value here
    /// changes.
    /// </summary>
    public static class prop {
         
        /// <summary>
        /// The lowest block runs without gaps from 1 to 6. As a trace, KeyToString(1) fills names
        /// on first use and returns "access_token", and KeyToString(6) returns "push_enabled".
        /// Value 0 is not declared anywhere, so KeyToString(0), or a default short passed by
        /// mistake, finds no entry and the Dictionary indexer throws KeyNotFoundException.
        /// </summary>
        public const short access_token                     = 1;
        public const short crash_log                        = 2;
        public const short controller_type                  = 3;
        public const short packet_index                     = 4;
        public const short compressing                      = 5;
        public const short push_enabled                     = 6;

        /// <summary>
        /// From here the values are not contiguous. After client_ver at 102 the next key is 110,
        /// and after lang_no at 121 the next is 131. Only declared constants are registered in
        /// names, so code that walks a numeric span and calls KeyToString on each number throws on
        /// the first gap, such as 103.
        /// </summary>
        public const short platform_no                      = 101;
        public const short client_ver                       = 102;
        public const short stats_area_no                    = 110;
        public const short local_no                         = 111;
        public const short lobby_no                         = 112;
        public const short device_id                        = 113;
        public const short device_model                     = 114;
        public const short os_ver                           = 115;
        public const short as_session_id                    = 116;
        public const short lobby_port                       = 117;
        public const short lobby_ip                         = 118;
        public const short ls_session_id                    = 119;
        public const short startup                          = 120;
        public const short lang_no                          = 121;
        public const short player_state                     = 131;
        public const short card_grade                       = 151;
        public const short gacha_no                         = 161;
        public const short gacha_count                      = 162;
        public const short peeve_no                         = 163;
        public const short open_time                        = 167;
        public const short weather                          = 182;
        public const short direction                        = 191;
        public const short difficulty_no                    = 201;
        public const short mode_no                          = 211;
        /// <summary>
        /// player_no_low and player_no_high are two separate keys with the adjacent values 212 and
        /// 213. Nothing in this class links them, so KeyToString(212) returns only "player_no_low",
        /// and each one must be looked up on its own.
        /// </summary>
        public const short player_no_low                    = 212;
        public const short player_no_high                   = 213;
        public const short gacha_event_type                 = 215;
        public const short event_start_at                   = 216;
        public const short event_end_at                     = 217;
        public const short gacha_pool_no                    = 219;
        public const short clover_run_ratio                 = 220;
        public const short background_url                   = 221;
        public const short event_no                         = 222;
        public const short event_gacha_pool_no              = 223;
        public const short event_arg1                       = 224;
        public const short event_type_no                    = 225;
        public const short clan_mission_difficulty_value    = 226;

        /// <summary>
        /// The 301 block has holes at 304 and from 316 to 319, so gacha_point jumps to 320 after
        /// coin at 315. As a trace, KeyToString(315) returns "coin", while KeyToString(317) finds
        /// no registration and throws KeyNotFoundException.
        /// </summary>
        public const short player_no                        = 301;
        public const short card_no                          = 302;
        public const short car_no                           = 303;
        public const short mission_no                       = 305;
        public const short league_no                        = 306;
        public const short race_no                          = 307;
        public const short track_no                         = 308;
        public const short item_no                          = 309;
        /// <summary>
        /// evnet_no (310) and event_no (222) are different members with different values. Using one
        /// in place of the other quietly changes the key to a different number, and KeyToString
        /// reports whichever spelling owns the value passed in. Check the value, not just the
        /// similar name, when choosing between them.
        /// </summary>
        public const short evnet_no                         = 310;
        public const short config_no                        = 311;
        public const short player_exp                       = 312;
        public const short player_lv                        = 313;
        public const short trophy                           = 314;
        public const short coin                             = 315;
        public const short gacha_point                      = 320;
        public const short clan_badge                       = 321;
        public const short card_basis                       = 322;
        public const short car_exp                          = 323;
        public const short car_lv                           = 324;
        public const short car_max_lv                       = 325;

        /// <summary>
        /// The next block starts at 353 and ends at 397, with holes such as 367 between cost_coin
        /// and cost_gacha_point, and 382 to 386 between scroll_more and reward_no. KeyToString
        /// cannot turn numbers missing here into names.
        /// </summary>
        public const short branch_no                        = 353;
        public const short area_no                          = 354;
        public const short country_no                       = 355;
        public const short country_code                     = 356;
        public const short lap                              = 357;
        public const short complete_count                   = 358;
        public const short close_time                       = 359;
        public const short race_lap                         = 360;
        public const short race_time                        = 361;
        public const short last_race_time                   = 362;
        public const short race_position                    = 363;
        public const short disp_order                       = 364;
        public const short cost_trophy                      = 365;
        public const short cost_coin                        = 366;
        public const short cost_gacha_point                 = 368;
        public const short cost_clan_badge                  = 369;
        public const short sell_coin                        = 370;
        public const short car_limit_lv                     = 371;
        public const short reward_coin                      = 372;
        public const short reward_gacha_point               = 373;
        public const short reward_badge                     = 374;
        public const short card_const                       = 375;
        public const short card_const_sum                   = 376;
        /// <summary>
        /// range_begin and range_end are ordinary adjacent keys, 377 and 378, and are looked up
        /// like any other key. The card_start_no, game_item_start_no and lang_start pairs further
        /// down are different: their values enclose other constants of this class.
        /// </summary>
        public const short range_begin                      = 377;
        public const short range_end                        = 378;
        public const short expire_in_sec                    = 379;
        public const short scroll_page                      = 380;
        public const short scroll_more                      = 381;
        public const short reward_no                        = 387;
        public const short position_no                      = 388;
        public const short reward_type_no                   = 389;
        public const short item_count                       = 390;
        public const short random_type                      = 391;
        public const short random_ratio                     = 392;
        public const short position_order_no                = 393;
        public const short car_lv_pct                       = 394;
        public const short class_no                         = 396;
        public const short update_time                      = 397;

        /// <summary>
        /// The 400 block runs from group_no at 400 to world_rank at 435 with gaps at 401 and 402,
        /// at 413, from 419 to 421 and from 427 to 432. A lookup on any of those numbers throws.
        /// </summary>
        public const short group_no                         = 400;
        public const short nickname                         = 403;
        public const short league_rank                      = 404;
        public const short league_rank_point                = 405;
        public const short league_track_point               = 406;
        public const short last_race_rank                   = 407;
        public const short last_league_rank                 = 408;
        public const short change_rank_condition            = 409;
        public const short class_rating                     = 410;
        public const short track_uniq_no                    = 411;
        public const short uniq_no                          = 412;
        /// <summary>
        /// sender_no_low, sender_no_high, receiver_no_low and receiver_no_high take the four values
        /// 414 to 417 in that order. Each is registered on its own, so converting any of them back
        /// to text yields only its own name.
        /// </summary>
        public const short sender_no_low                    = 414;
        public const short sender_no_high                   = 415;
        public const short receiver_no_low                  = 416;
        public const short receiver_no_high                 = 417;
        public const short last_league_rank_point           = 418;
        public const short condition_no                     = 422;
        public const short sender_nickname                  = 423;
        public const short receiver_nickname                = 424;
        public const short car_nitro_pct                    = 425;
        public const short car_startnitro_rate              = 426;
        public const short create_time                      = 433;
        public const short race_rank                        = 434;
        public const short world_rank                       = 435;

        /// <summary>
        /// Every value from grip1 at 441 to offroad_penalty at 479 is declared, so any key in that
        /// span resolves. For example, KeyToString(450) returns "nitro" and KeyToString(479)
        /// returns "offroad_penalty". No value inside the span is free, so a new key cannot be
        /// placed within it without renumbering.
        /// </summary>
        public const short grip1                            = 441;
        public const short grip2                            = 442;
        public const short grip3                            = 443;
        public const short accel1                           = 444;
        public const short accel2                           = 445;
        public const short accel3                           = 446;
        public const short speed1                           = 447;
        public const short speed2                           = 448;
        public const short speed3                           = 449;
        public const short nitro                            = 450;
        public const short steer                            = 451;
        public const short drag                             = 452;
        public const short angular_drag                     = 453;
        public const short mass                             = 454;
        public const short com_x                            = 455;
        public const short com_y                            = 456;
        public const short com_z                            = 457;
        public const short nitro_pow                        = 458;
        public const short nitro_speed                      = 459;
        public const short balance                          = 460;
        public const short static_friction                  = 461;
        public const short bounciness                       = 462;
        public const short dynamic_friction2                = 463;
        public const short static_friction2                 = 464;
        public const short offroad_grip                     = 465;
        public const short offroad_dynamic_friction2        = 466;
        public const short onroad_rain_grip                 = 467;
        public const short offroad_rain_grip                = 468;
        public const short offroad_rain_dynamic_friction2   = 469;
        public const short edgeroad_grip                    = 470;
        public const short edgeroad_dynamic_friction2       = 471;
        public const short onroad_spec                      = 472;
        public const short offroad_spec                     = 473;
        public const short onroadrain_spec                  = 474;
        public const short offroadrain_spec                 = 475;
        public const short road                             = 476;
        public const short hurdle                           = 477;
        public const short break_power                      = 478;
        public const short offroad_penalty                  = 479;

        /// <summary>
        /// game_mode_no is 480, while the game_mode_ members take 490 to 499 without gaps. Values
        /// 481 to 489 are not declared, so game_mode_no sits outside the 490 to 499 run and
        /// KeyToString(485) throws.
        /// </summary>
        public const short game_mode_no                     = 480;
        public const short game_mode_stage                  = 490;
        public const short game_mode_league                 = 491;
        public const short game_mode_cup                    = 492;
        public const short game_mode_special_mission        = 493;
        public const short game_mode_clan_mission           = 494;
        public const short game_mode_clan_record            = 495;
        public const short game_mode_clan_attack_match      = 496;
        public const short game_mode_clan_defence_match     = 497;
        public const short game_mode_expert_cup             = 498;
        public const short game_mode_casual_race            = 499;
        /// <summary>
        /// mission_count at 503 and achieve_no through achieve_time_d at 504 to 509 form one
        /// contiguous run from 503 to 509. Numbers 500 to 502 and 510 are not declared.
        /// </summary>
        public const short mission_count                    = 503;
        public const short achieve_no                       = 504;
        public const short achieve_time_s                   = 505;
        public const short achieve_time_a                   = 506;
        public const short achieve_time_b                   = 507;
        public const short achieve_time_c                   = 508;
        public const short achieve_time_d                   = 509;

        /// <summary>
        /// Every value from 511 to 525 is declared, so every key from product_no to buy_name can be
        /// named by KeyToString; for example, 522 gives "signature".
        /// </summary>
        public const short product_no                       = 511;
        public const short cost_no                          = 512;
        public const short cost_count                       = 513;
        public const short buy_no                           = 514;
        public const short buy_count                        = 515;
        public const short event_bonus_count                = 516;
        public const short event_close_time                 = 517;
        public const short bonus_count                      = 518;
        public const short regular                          = 519;
        public const short currency_price                   = 520;
        public const short store_code                       = 521;
        public const short signature                        = 522;
        public const short receipt                          = 523;
        public const short buy_status                       = 524;
        public const short buy_name                         = 525;

        /// <summary>
        /// The cup block covers 531 to 545 with no holes; as a trace, KeyToString(540) returns
        /// "reward_count".
        /// </summary>
        public const short cup_no                           = 531;
        public const short chance                           = 532;
        public const short remain_chance                    = 533;
        public const short player_count                     = 534;
        public const short reward_factor1                   = 535;
        public const short reward_factor2                   = 536;
        public const short coin_factor1                     = 537;
        public const short coin_factor2                     = 538;
        public const short cup_cost                         = 539;
        public const short reward_count                     = 540;
        public const short history_position                 = 541;
        public const short reward_time                      = 542;
        public const short car_grade_limit                  = 543;
        public const short max_reward_count                 = 544;
        public const short level_limit                      = 545;

        /// <summary>
        /// After level_limit at 545 the values resume at 555 and run to 564. The message keys then
        /// take 571 to 577 and 580, so 565 to 570, 578 and 579 have no constant.
        /// </summary>
        public const short title_car_no                     = 555;
        public const short lineup_on                        = 556;
        public const short lineup_off                       = 557;
        public const short lineup_onrain                    = 558;
        public const short lineup_offrain                   = 559;
        public const short threshold                        = 560;
        public const short achieve_count                    = 561;
        public const short new_achieve_count                = 562;
        public const short achieve_completed                = 563;
        public const short index                            = 564;
        public const short message_no                       = 571;
        public const short message_type_no                  = 572;
        public const short message_count                    = 573;
        public const short message_contents                 = 574;
        public const short message_category_no              = 575;
        public const short message_title                    = 576;
        public const short message_summary                  = 577;
        public const short message_reply                    = 580;

        /// <summary>
        /// The daily_quest_ keys fill 586 to 594 with no gaps, so KeyToString(593) returns
        /// "daily_quest_yyyymmdd". That text is only the member name; it says nothing about the
        /// format of any value sent under the key.
        /// </summary>
        public const short daily_quest_order                = 586;
        public const short daily_quest_no                   = 587;
        public const short daily_quest_type                 = 588;
        public const short daily_quest_car                  = 589;
        public const short daily_quest_condition            = 590;
        public const short daily_quest_count                = 591;
        public const short daily_quest_title                = 592;
        public const short daily_quest_yyyymmdd             = 593;
        public const short daily_quest_done                 = 594;

        /// <summary>
        /// The stage keys use uneven steps: 601, 603, 605, 606, 608 and 609. A lookup on 602, 604
        /// or 607 throws because no constant has those numbers.
        /// </summary>
        public const short stage_no                         = 601;
        public const short stage_type                       = 603;
        public const short current_stage                    = 605;
        public const short race_complete                    = 606;
        public const short stage_reward_type                = 608;
        public const short stage_gacha_point                = 609;

        public const short recommend_grade                  = 612;
        public const short recommend_level                  = 613;
        
        /// <summary>
        /// clan_mission_ratio through auto_play fill 614 to 628 without gaps and continue the
        /// recommend_ pair at 612 and 613. The whole span from 612 to 628 therefore resolves in
        /// KeyToString. The values after it are sparse: 631, 650 to 652 and 670.
        /// </summary>
        public const short clan_mission_ratio               = 614;
        public const short clan_mission_level               = 615;
        public const short clan_join_remain_time            = 616;
        public const short lack_of_sec                      = 617;
        public const short clan_mission_key                 = 618;
        public const short clan_mission_no                  = 619;
        public const short clan_joined_at                   = 620;
        public const short repeat_count                     = 621;
        public const short server_side_time                 = 622;
        public const short game_league_progress             = 623;
        public const short game_cup_progress                = 624;
        public const short game_clan_progress               = 625;
        public const short battery                          = 626;
        public const short battery_charge_time              = 627;
        public const short auto_play                        = 628;
        public const short last_login_time                  = 631;
        public const short gold_car                         = 650;
        public const short card_count                       = 651;
        public const short raw_card_no                      = 652;
        public const short nitro_charge                     = 670;

        /// <summary>
        /// The crew keys start at 681 and, apart from 687, run unbroken through veteran at 716. So
        /// KeyToString(687) throws, while 688 returns "driver_no" and 716 returns "veteran".
        /// </summary>
        public const short crew_no                          = 681;
        public const short crew_basis                       = 682;
        public const short scout_no                         = 683;
        public const short crew_cost                        = 684;
        public const short crew_lv                          = 685;
        public const short crew_exp                         = 686;
        public const short driver_no                        = 688;
        public const short mechanic_no                      = 689;
        public const short engineer_no                      = 690;
        public const short manager_no                       = 691;
        public const short crew_const_sum                   = 692;
        public const short scout_count                      = 693;
        public const short bonus_item_no                    = 694;
        public const short bonus_item_count                 = 695;
        public const short scout_type                       = 696;
        public const short crew_const                       = 697;
        public const short crew_max_lv                      = 698;
        public const short raw_crew_no                      = 699;
        public const short split_bonus                      = 700;
        public const short tune_exp_bonus                   = 701;
        public const short tune_cost_bonus                  = 702;
        public const short break_bonus                      = 703;
        public const short card_sale_bonus                  = 704;
        public const short reward_bonus                     = 705;
        public const short team_bonus                       = 706;
        public const short sale_bonus                       = 707;
        public const short gasoline_bonus                   = 708;
        public const short team_skill_lv                    = 709;
        public const short team_skill_dur                   = 710;
        public const short team_skill_vol                   = 711;
        public const short driver_lv                        = 712;
        public const short mechanic_lv                      = 713;
        public const short engineer_lv                      = 714;
        public const short manager_lv                       = 715;
        public const short veteran                          = 716;

        /// <summary>
        /// car_grade to gasoline_tank take 721 to 725, and clover to session_key take 730 to 734.
        /// Numbers 726 to 729 are not declared.
        /// </summary>
        public const short car_grade                        = 721;
        public const short car_max_gasoline                 = 722;
        public const short consume_count                    = 723;
        public const short car_gasoline                     = 724;
        public const short gasoline_tank                    = 725;
        public const short clover                           = 730;
        public const short with_clover                      = 731;
        public const short server_key                       = 732;
        public const short slot_count                       = 733;
        public const short session_key                      = 734;

        /// <summary>
        /// Every value from 741 to 748 is declared, from bonus_prob to coin_bonus_perc, so the
        /// whole span resolves.
        /// </summary>
        public const short bonus_prob                       = 741;
        public const short today_count                      = 742;
        public const short mission_completed                = 743;
        public const short bonus_max_count                  = 744;
        public const short crew_grade                       = 745;
        public const short crew_sell_basis                  = 746;
        public const short lucky_point                      = 747;
        public const short coin_bonus_perc                  = 748;

        /// <summary>
        /// The daily_mission_ keys skip 755, so daily_mission_stamp is 756 rather than coming right
        /// after daily_mission_type at 754. KeyToString(755) throws.
        /// </summary>
        public const short daily_mission_no                 = 751;
        public const short daily_mission_count              = 752;
        public const short daily_mission_reward             = 753;
        public const short daily_mission_type               = 754;
        public const short daily_mission_stamp              = 756;

        /// <summary>
        /// Values are sparse here up to swept at 780. Then block_state through league_req_type fill
        /// 791 to 799 without gaps.
        /// </summary>
        public const short display_pack                     = 757;
        public const short monthly_pack_remain              = 758;
        public const short tutorial                         = 761;
        public const short ext_tutorial                     = 762;
        public const short gacha_tutorial                   = 763;
        public const short exp_reward                       = 765;
        public const short week_day                         = 771;
        public const short tuning_event                     = 772;
        public const short gasoline_event                   = 773;
        public const short swept                            = 780;
        public const short block_state                      = 791;
        public const short block_reason                     = 792;
        public const short league_type                      = 793;
        public const short league_progress                  = 794;
        public const short last_class_no                    = 795;
        public const short league_reward_type               = 796;
        public const short league_daily_days                = 797;
        public const short league_daily_rank                = 798;
        public const short league_req_type                  = 799;

        /// <summary>
        /// game_const_table_ver, game_const_table_chksum and game_const_table_reload_ver are
        /// adjacent at 801 to 803. The next key jumps to 831, and point_acquire through retry_count
        /// fill 846 to 850.
        /// </summary>
        public const short game_const_table_ver             = 801;
        public const short game_const_table_chksum          = 802;
        public const short game_const_table_reload_ver      = 803;
        public const short road_spec                        = 831;
        public const short car_brand                        = 832;
        public const short collect_car                      = 836;
        public const short open_lv                          = 841;
        public const short gain_card                        = 842;
        public const short index_no                         = 843;
        public const short point_acquire                    = 846;
        public const short coupon_code                      = 847;
        public const short retry_item_no                    = 848;
        public const short retry_item_count                 = 849;
        public const short retry_count                      = 850;

        /// <summary>
        /// The invite and gift keys take 852 to 855. The blank lines around invited_user mean
        /// nothing to the compiler, and the four values form one contiguous run.
        /// </summary>
        public const short invite_count                     = 852;
        public const short enable_gift_count                = 853;
        public const short enable_gift                      = 854;
        
        public const short invited_user                     = 855;
        
        /// <summary>
        /// season_no and point sit at 861 and 862, and the race record keys sit at 866 to 869.
        /// Numbers 863 to 865 and 870 are not declared.
        /// </summary>
        public const short season_no                        = 861;
        public const short point                            = 862;

        public const short record_no                        = 866;
        public const short race_win                         = 867;
        public const short race_win_count                   = 868;
        public const short race_lose_count                  = 869;

        /// <summary>
        /// evolve_base_count through choroq_boost_prob fill 871 to 878, and with_compound_item_no
        /// follows at 881 after a gap at 879 and 880. evolve_base_count (871) is a separate key
        /// from evolve_base_count1 to evolve_base_count5, which are declared at 22201 to 22205.
        /// </summary>
        public const short evolve_base_count                = 871;
        public const short with_evolve_item_no              = 872;
        public const short uniq_prob                        = 873;
        public const short kia_prob                         = 874;
        public const short choroq_prob                      = 875;
        public const short uniq_boost_prob                  = 876;
        public const short kia_boost_prob                   = 877;
        public const short choroq_boost_prob                = 878;
        public const short with_compound_item_no            = 881;

        /// <summary>
        /// The invite_ channel keys run from 891 to 897 without gaps. They are the last values
        /// below the span that starts at card_start_no, 1000.
        /// </summary>
        public const short invite_kakao                     = 891;
        public const short invite_facebook                  = 892;
        public const short invite_line                      = 893;
        public const short invite_email                     = 894;
        public const short invite_sms                       = 895;
        public const short invite_whatsapp                   = 896;
        public const short invite_wechat                    = 897;

        /// <summary>
        /// The expcard values are declared out of numeric order (4998, 3998, 2998, 1998, 5998), and
        /// each one falls inside card_start_no to card_end_no, 1000 to 9999. Declaration order has
        /// no effect on the values: KeyToString(1998) returns "expcard500" wherever the line sits.
        /// </summary>
        public const short expcard10000                     = 4998;
        public const short expcard5000                      = 3998;
        public const short expcard1000                      = 2998;
        public const short expcard500                       = 1998;
        public const short expcard100                       = 5998;

        /// <summary>
        /// card_start_no and card_end_no are keys themselves, registered in names like any other,
        /// and their values 1000 and 9999 enclose the expcard and joker_card constants. Only values
        /// declared within the span resolve, so KeyToString(1500) throws even though 1500 lies
        /// between the bounds.
        /// </summary>
        public const short card_start_no                    = 1000;
        public const short card_end_no                      = 9999;
        /// <summary>
        /// joker_card1 to joker_card6 step by exactly 1000, from 1999 to 6999. Five of them have an
        /// expcard value one below them: expcard500 at 1998 sits under joker_card1 at 1999, and
        /// expcard10000 at 4998 sits under joker_card4. Nothing is declared at 6998, below
        /// joker_card6.
        /// </summary>
        public const short joker_card1                      = 1999;
        public const short joker_card2                      = 2999;
        public const short joker_card3                      = 3999;
        public const short joker_card4                      = 4999;
        public const short joker_card5                      = 5999;
        public const short joker_card6                      = 6999;
        /// <summary>
        /// The values jump from the card span to 15005. active_status, update_record,
        /// stage_complated and casual_race_completed take 15005, 15008, 15010 and 15011.
        /// </summary>
        public const short active_status                    = 15005;

        public const short update_record                    = 15008;
        
        public const short stage_complated                  = 15010;
        public const short casual_race_completed            = 15011;
        
        /// <summary>
        /// clan_no is 15100, and 15101 is not declared. Every value from clan_public at 15102 to
        /// clan_join_request_count at 15145 is declared, so any key in that span resolves; for
        /// example, 15121 gives "clan_season_status".
        /// </summary>
        public const short clan_no                          = 15100;
        public const short clan_public                      = 15102;
        public const short clan_aggresive                   = 15103;
        public const short clan_point                       = 15104;
        public const short clan_grade                       = 15105;
        public const short clan_limit_level                 = 15106;
        public const short clan_name                        = 15107;
        public const short clan_rank                        = 15108;
        public const short clan_welcome                     = 15109;
        public const short clan_authority                   = 15110;
        public const short clan_win                         = 15111;
        public const short clan_draw                        = 15112;
        public const short clan_lose                        = 15113;
        public const short clan_daily_reward                = 15114;
        public const short clan_forced_fire                 = 15115;
        public const short clan_rent_count                  = 15116;
        public const short clan_max_rent_count              = 15117;
        public const short clan_rent_expire_in_sec          = 15118;
        public const short clan_rank_diff                   = 15119;
        public const short clan_winning_streak              = 15120;
        public const short clan_season_status               = 15121;
        public const short clan_season_status_expire_in_sec = 15122;
        
        public const short clan_entry_count                 = 15123;
        public const short clan_match_season                = 15124;
        
        public const short clan_match_result                = 15125;
        public const short clan_match_point                 = 15126;
        public const short clan_player_win                  = 15127;
        public const short clan_player_lose                 = 15128;
        public const short clan_match_revenge_point         = 15129;
        public const short clan_member_count                = 15130;
        public const short clan_entry_player                = 15131;
        public const short clan_point_diff                  = 15132;
        public const short clan_latest_match_season         = 15133;
        public const short clan_visited_match_season        = 15134;
        
        public const short clan_newbie_count                = 15135;
        public const short clan_member_list_last_visited_time = 15136;
        public const short clan_board_exists                = 15137;
        
        public const short clan_join_request                = 15138;
        public const short clan_join_request_cancel         = 15139;
        public const short clan_join_requested_at           = 15140;
        public const short clan_mission_expire_in_sec       = 15141;
        
        public const short clan_breakup_in_sec              = 15142;
        public const short clan_mission_reward_target       = 15143;
        public const short clan_join_request_deny           = 15144;
        public const short clan_join_request_count          = 15145;
        
        /// <summary>
        /// rent_player_no to clan_mission_done take 15150 to 15154 without gaps. Numbers 15146 to
        /// 15149 are not declared.
        /// </summary>
        public const short rent_player_no                  = 15150;
        public const short few_seasons_ago                 = 15151;
        
        public const short clan_mission_lose_count         = 15152;
        public const short clan_mission_got_bonus_time     = 15153;
        public const short clan_mission_done               = 15154;
        
        /// <summary>
        /// Numbers 15201 and 15202 separate notice_max_user_activity_count at 15200 from the
        /// notice_message_ keys at 15203 to 15205.
        /// </summary>
        public const short notice_max_user_activity_count  = 15200;
        
        public const short notice_message_no               = 15203;
        public const short notice_message_priority         = 15204;
        public const short notice_message_expire_at        = 15205;
        
        /// <summary>
        /// The keys run without gaps from special_mission_count at 15230 to google_achieve_no at
        /// 15235.
        /// </summary>
        public const short special_mission_count           = 15230;
        public const short max_clan_mission_no             = 15231;
        public const short unread_message_count            = 15232;
        public const short unread_achieve_count            = 15233;
        public const short daily_login_reward              = 15234;
        public const short google_achieve_no               = 15235;
        /// <summary>
        /// lang_start shares 15301 with lang_en, and lang_end shares 15310 with lang_th. The
        /// languages thus lie in the closed span 15301 to 15310, and exactly one language constant
        /// takes each value in it. Because of the shared values, KeyToString can never return
        /// "lang_start" or "lang_th". The fill writes lang_en after lang_start and lang_end after
        /// lang_th, so 15301 maps to "lang_en" and 15310 maps to "lang_end".
        /// </summary>
        public const short lang_start                      = 15301;
        public const short lang_en                         = 15301;
        public const short lang_kr                         = 15302;
        public const short lang_jp                         = 15303;
        public const short lang_zh_cn                      = 15304;
        public const short lang_fr                         = 15305;
        public const short lang_de                         = 15306;
        public const short lang_it                         = 15307;
        public const short lang_es                         = 15308;
        public const short lang_zh_tw                      = 15309;
        public const short lang_th                         = 15310;
        public const short lang_end                        = 15310;
        /// <summary>
        /// The exchange tickets come in three runs: 16013 to 16016, 16024 to 16026 and 16034 to
        /// 16036. Names with the same trailing digit differ by 10 between runs, as normal4 at
        /// 16014, kia4 at 16024 and choroq4 at 16034. No value is declared at 16023 or 16033, so
        /// KeyToString throws on both.
        /// </summary>
        public const short exchange_ticket_normal3         = 16013;
        public const short exchange_ticket_normal4         = 16014;
        public const short exchange_ticket_normal5         = 16015;
        public const short exchange_ticket_normal6         = 16016;
        public const short exchange_ticket_kia4            = 16024;
        public const short exchange_ticket_kia5            = 16025;
        public const short exchange_ticket_kia6            = 16026;
        public const short exchange_ticket_choroq4         = 16034;
        public const short exchange_ticket_choroq5         = 16035;
        public const short exchange_ticket_choroq6         = 16036;
        
        /// <summary>
        /// From 20001 up to casaul_race_adv at 20095 the keys are sparse. For example, 20006, 20007
        /// and 20017 to 20020 are not declared, so lookups on them throw.
        /// </summary>
        public const short stage_s_rank_trophy      = 20001;
        public const short stage_a_rank_trophy      = 20002;
        public const short stage_b_rank_trophy      = 20003;
        public const short stage_c_rank_exp         = 20004;
        public const short stage_d_rank_exp         = 20005;
        public const short mechanic_open_lv         = 20008;
        public const short engineer_open_lv         = 20009;
        public const short manager_open_lv          = 20010;
        public const short review_page_open_lv      = 20011;
        public const short monthly_trophy           = 20012;
        public const short gasoline_charge_vol      = 20013;
        public const short gasoline_charge_cost     = 20014;
        public const short gasoline_level_up_bonus  = 20015;
        public const short gacha_continue_bonus     = 20016;
        public const short league_race_coupon      = 20021;
        public const short clan_mission_bonus_time  = 20022;
        public const short nitro_charge_perc        = 20026;
        /// <summary>
        /// mission_s_prob through mission_d_prob fill 20031 to 20035 in letter order.
        /// mission_clover_prob then jumps to 20041.
        /// </summary>
        public const short mission_s_prob           = 20031;
        public const short mission_a_prob           = 20032;
        public const short mission_b_prob           = 20033;
        public const short mission_c_prob           = 20034;
        public const short mission_d_prob           = 20035;
        public const short mission_clover_prob      = 20041;
        /// <summary>
        /// The compound and bonus keys sit at 20045 to 20048 and 20051 to 20058, and the names
        /// ending in 51 or 5 take the lower run. The compound_cost keys then take 20061 to 20065,
        /// with the digit in each name equal to the last digit of its value.
        /// </summary>
        public const short two_compound51           = 20045;
        public const short three_compound51         = 20046;
        public const short unique_bonus5            = 20047;
        public const short equal_bonus51            = 20048;
        public const short two_compound1            = 20051;
        public const short three_compound1          = 20052;
        public const short three_compound2          = 20053;
        public const short unique_bonus             = 20054;
        public const short equal_bonus1             = 20055;
        public const short equal_bonus2             = 20056;
        public const short two_compound_uniq_prob   = 20057;
        public const short three_compound_uniq_prob = 20058;
        public const short compound_cost1           = 20061;
        public const short compound_cost2           = 20062;
        public const short compound_cost3           = 20063;
        public const short compound_cost4           = 20064;
        public const short compound_cost5           = 20065;
        /// <summary>
        /// league_open_lv, cup_open_lv and clan_open_lv take 20071 to 20073. point_acquire_limit
        /// through battery_charge_max take 20076 to 20079, and the _term keys take 20081 to 20084.
        /// </summary>
        public const short league_open_lv           = 20071;
        public const short cup_open_lv              = 20072;
        public const short clan_open_lv             = 20073;
        public const short point_acquire_limit      = 20076;
        public const short coin_bonus               = 20077;
        public const short battery_charge_term      = 20078;
        public const short battery_charge_max       = 20079;
        public const short league_rank_invalidate_term = 20081;
        public const short league_world_rank_update_term = 20082;
        public const short mission_world_rank_update_term = 20083;
        public const short stage_world_rank_update_term = 20084;
        /// <summary>
        /// max_gift_count, max_invite_count and invite_trophy_count take 20091 to 20093. 20094 is
        /// not declared, and casaul_race_adv follows at 20095.
        /// </summary>
        public const short max_gift_count           = 20091;
        public const short max_invite_count         = 20092;
        public const short invite_trophy_count      = 20093;
        public const short casaul_race_adv          = 20095;
        /// <summary>
        /// evolve_base_count1 to evolve_base_count5 and evolve_coin_count1 to evolve_coin_count5
        /// fill 22201 to 22210 in one unbroken run. The coin key for a given suffix is therefore
        /// the base key for that suffix plus 5; for example, 22203 pairs with 22208.
        /// </summary>
        public const short evolve_base_count1         = 22201;
        public const short evolve_base_count2           = 22202;
        public const short evolve_base_count3           = 22203;
        public const short evolve_base_count4           = 22204;
        public const short evolve_base_count5           = 22205;
        public const short evolve_coin_count1                 = 22206;
        public const short evolve_coin_count2                 = 22207;
        public const short evolve_coin_count3                 = 22208;
        public const short evolve_coin_count4                 = 22209;
        public const short evolve_coin_count5                 = 22210;
        /// <summary>
        /// casual_race_reward_no and casual_race_reward_count keys with the same suffix differ by
        /// 5, as 22221 against 22226 for suffix 1. Numbers 22224 and 22225 are not declared.
        /// </summary>
        public const short casual_race_reward_no1           = 22221;
        public const short casual_race_reward_no2           = 22222;
        public const short casual_race_reward_no3           = 22223;
        public const short casual_race_reward_count1         = 22226;
        public const short casual_race_reward_count2         = 22227;
        public const short casual_race_reward_count3         = 22228;
        /// <summary>
        /// product_start_no (22301) and product_end_no (22399) are keys in their own right, and no
        /// other constant in this class has a value between them. So KeyToString throws on any
        /// value from 22302 to 22398.
        /// </summary>
        public const short product_start_no                         = 22301;
        public const short product_end_no                           = 22399;
        public const short nickname_cost                            = 22400;
        /// <summary>
        /// game_item_start_no and game_item_gold_ticket share 22601, and the fill writes
        /// game_item_gold_ticket second, so KeyToString(22601) returns "game_item_gold_ticket" and
        /// never "game_item_start_no". The item keys lie inside 22601 to 22699, at 22602 to 22604,
        /// 22611 to 22615 and 22621 to 22625. Each evolve key and its compound counterpart sit at
        /// the same offset from their run's start, as evolve_kia at 22613 and compound_kia at
        /// 22623.
        /// </summary>
        public const short game_item_start_no                       = 22601;
        public const short game_item_gold_ticket                    = 22601;
        public const short game_item_nitro_charger                  = 22602;
        public const short game_item_nitro_tank                     = 22603;
        public const short game_item_cheer                          = 22604;
        public const short game_item_evolve_base                    = 22611;
        public const short game_item_evolve_choroq                  = 22612;
        public const short game_item_evolve_kia                     = 22613;
        public const short game_item_evolve_uniq                    = 22614;
        public const short game_item_evolve_special                 = 22615;
        public const short game_item_compound_base                  = 22621;
        public const short game_item_compound_choroq                = 22622;
        public const short game_item_compound_kia                   = 22623;
        public const short game_item_compound_uniq                  = 22624;
        public const short game_item_compound_special               = 22625;
        
        /// <summary>
        /// game_item_end_no is 22699 and shares its value with no other constant, so it is the only
        /// bound of this pair that KeyToString can return.
        /// </summary>
        public const short game_item_end_no                         = 22699;
        
        /// <summary>
        /// The clan limit keys take 22800 to 22803 without gaps.
        /// </summary>
        public const short clan_make_cost_coin                      = 22800;
        public const short clan_max_player_count                    = 22801;
        public const short clan_max_submaster_count                 = 22802;
        public const short clan_max_attack_chance                   = 22803;
        
        /// <summary>
        /// These are the highest keys in the class: 24105, 24201 to 24203, 24205 and finally
        /// event_trigger_no at 24300, well below the short maximum of 32767. goods_event_item_range
        /// at 24205 is looked up like any other key, and 24204 is not declared.
        /// </summary>
        public const short game_item_slot_cost                      = 24105;
        public const short event_item_gacha4_joker3_kit             = 24201;
        public const short event_item_gacha4_joker4_kit             = 24202;
        public const short event_item_gacha4_joker5_kit             = 24203;
        public const short goods_event_item_range                   = 24205;
        public const short event_trigger_no                         = 24300;

        /// <summary>
        /// Reverse map from key value to member name. It is private and static, so one instance is
        /// shared by every call to KeyToString, and nothing else in this class writes to it. It
        /// starts empty, and KeyToString treats that emptiness as the signal to fill it: it is
        /// filled on the first call and read on every later one.
        /// </summary>
        static Dictionary<short, string> names = new Dictionary<short, string>();
        
        /// <summary>
        /// Returns the identifier text of the constant whose value equals key. The result comes
        /// only from the names dictionary: the first call fills it, then the method indexes it with
        /// key. key must be one of the values declared above; any other short, including 0 and
        /// negatives, makes the Dictionary indexer throw KeyNotFoundException rather than return
        /// null or an empty string. For a shared value, the text returned is the name registered
        /// last in the fill.
        /// </summary>
        public static string KeyToString(short key)
        {
            // names.Count is 0 only before the first fill, since nothing in this class removes
            // entries. This block therefore runs once, and later calls go straight to the lookup.
            // Because the fill sits inside the method rather than in the field initialiser, its
            // cost falls on the first KeyToString call rather than on the first use of any static
            // member of the class.
            if(names.Count == 0)
            {
                // Each entry uses the indexer setter rather than Add, so a value that is already
                // present is overwritten instead of raising ArgumentException. This matters for
                // the shared values 15301, 15310 and 22601, each written twice. The string on each
                // line is a separate literal, so renaming a constant with a refactoring tool
                // changes the key expression but not the text, and KeyToString would then return
                // the old spelling.
                names[access_token] = "access_token";
                names[crash_log] = "crash_log";
                names[controller_type] = "controller_type";
                names[packet_index] = "packet_index";
                names[compressing] = "compressing";
                names[push_enabled] = "push_enabled";
                // The fill does not need to follow numeric order. A constant declared above but
                // missing here still compiles, and its lookup then throws KeyNotFoundException, so
                // each new constant needs a matching line in this block. Deleting a constant that
                // still has a line here stops compilation.
                names[platform_no] = "platform_no";
                names[client_ver] = "client_ver";
                names[stats_area_no] = "stats_area_no";
                names[local_no] = "local_no";
                names[lobby_no] = "lobby_no";
                names[device_id] = "device_id";
                names[device_model] = "device_model";
                names[os_ver] = "os_ver";
                names[as_session_id] = "as_session_id";
                names[lobby_port] = "lobby_port";
                names[lobby_ip] = "lobby_ip";
                names[ls_session_id] = "ls_session_id";
                names[startup] = "startup";
                names[lang_no] = "lang_no";
                names[player_state] = "player_state";
                names[card_grade] = "card_grade";
                names[gacha_no] = "gacha_no";
                names[gacha_count] = "gacha_count";
                names[peeve_no] = "peeve_no";
                names[open_time] = "open_time";
                names[weather] = "weather";
                names[direction] = "direction";
                names[difficulty_no] = "difficulty_no";
                names[mode_no] = "mode_no";
                names[player_no_low] = "player_no_low";
                names[player_no_high] = "player_no_high";
                names[gacha_event_type] = "gacha_event_type";
                names[event_start_at] = "event_start_at";
                names[event_end_at] = "event_end_at";
                names[gacha_pool_no] = "gacha_pool_no";
                names[clover_run_ratio] = "clover_run_ratio";
                names[background_url] = "background_url";
                names[event_no] = "event_no";
                names[event_gacha_pool_no] = "event_gacha_pool_no";
                names[event_arg1] = "event_arg1";
                names[event_type_no] = "event_type_no";
                names[clan_mission_difficulty_value] = "clan_mission_difficulty_value";
                // As a trace, a first call KeyToString(prop.player_no) passes 301, the block fills
                // names, and this entry makes the final lookup return "player_no". Later calls
                // with 301 return the same stored string without running the fill.
                names[player_no] = "player_no";
                names[card_no] = "card_no";
                names[car_no] = "car_no";
                names[mission_no] = "mission_no";
                names[league_no] = "league_no";
                names[race_no] = "race_no";
                names[track_no] = "track_no";
                names[item_no] = "item_no";
                names[evnet_no] = "evnet_no";
                names[config_no] = "config_no";
                names[player_exp] = "player_exp";
                names[player_lv] = "player_lv";
                names[trophy] = "trophy";
                names[coin] = "coin";
                names[gacha_point] = "gacha_point";
                names[clan_badge] = "clan_badge";
                names[card_basis] = "card_basis";
                names[car_exp] = "car_exp";
                names[car_lv] = "car_lv";
                names[car_max_lv] = "car_max_lv";
                names[branch_no] = "branch_no";
                names[area_no] = "area_no";
                names[country_no] = "country_no";
                names[country_code] = "country_code";
                names[lap] = "lap";
                names[complete_count] = "complete_count";
                names[close_time] = "close_time";
                names[race_lap] = "race_lap";
                names[race_time] = "race_time";
                names[last_race_time] = "last_race_time";
                names[race_position] = "race_position";
                names[disp_order] = "disp_order";
                names[cost_trophy] = "cost_trophy";
                names[cost_coin] = "cost_coin";
                names[cost_gacha_point] = "cost_gacha_point";
                names[cost_clan_badge] = "cost_clan_badge";
                names[sell_coin] = "sell_coin";
                names[car_limit_lv] = "car_limit_lv";
                names[reward_coin] = "reward_coin";
                names[reward_gacha_point] = "reward_gacha_point";
                names[reward_badge] = "reward_badge";
                names[card_const] = "card_const";
                names[card_const_sum] = "card_const_sum";
                names[range_begin] = "range_begin";
                names[range_end] = "range_end";
                names[expire_in_sec] = "expire_in_sec";
                names[scroll_page] = "scroll_page";
                names[scroll_more] = "scroll_more";
                names[reward_no] = "reward_no";
                names[position_no] = "position_no";
                names[reward_type_no] = "reward_type_no";
                names[item_count] = "item_count";
                names[random_type] = "random_type";
                names[random_ratio] = "random_ratio";
                names[position_order_no] = "position_order_no";
                names[car_lv_pct] = "car_lv_pct";
                names[class_no] = "class_no";
                names[update_time] = "update_time";
                names[group_no] = "group_no";
                names[nickname] = "nickname";
                names[league_rank] = "league_rank";
                names[league_rank_point] = "league_rank_point";
                names[league_track_point] = "league_track_point";
                names[last_race_rank] = "last_race_rank";
                names[last_league_rank] = "last_league_rank";
                names[change_rank_condition] = "change_rank_condition";
                names[class_rating] = "class_rating";
                names[track_uniq_no] = "track_uniq_no";
                names[uniq_no] = "uniq_no";
                names[sender_no_low] = "sender_no_low";
                names[sender_no_high] = "sender_no_high";
                names[receiver_no_low] = "receiver_no_low";
                names[receiver_no_high] = "receiver_no_high";
                names[last_league_rank_point] = "last_league_rank_point";
                names[condition_no] = "condition_no";
                names[sender_nickname] = "sender_nickname";
                names[receiver_nickname] = "receiver_nickname";
                names[car_nitro_pct] = "car_nitro_pct";
                names[car_startnitro_rate] = "car_startnitro_rate";
                names[create_time] = "create_time";
                names[race_rank] = "race_rank";
                names[world_rank] = "world_rank";
                // Order among these lines matters only when two constants share a value. This
                // stretch has no shared values, so reordering these lines would change no result
                // of KeyToString.
                names[grip1] = "grip1";
                names[grip2] = "grip2";
                names[grip3] = "grip3";
                names[accel1] = "accel1";
                names[accel2] = "accel2";
                names[accel3] = "accel3";
                names[speed1] = "speed1";
                names[speed2] = "speed2";
                names[speed3] = "speed3";
                names[nitro] = "nitro";
                names[steer] = "steer";
                names[drag] = "drag";
                names[angular_drag] = "angular_drag";
                names[mass] = "mass";
                names[com_x] = "com_x";
                names[com_y] = "com_y";
                names[com_z] = "com_z";
                names[nitro_pow] = "nitro_pow";
                names[nitro_speed] = "nitro_speed";
                names[balance] = "balance";
                names[static_friction] = "static_friction";
                names[bounciness] = "bounciness";
                names[dynamic_friction2] = "dynamic_friction2";
                names[static_friction2] = "static_friction2";
                names[offroad_grip] = "offroad_grip";
                names[offroad_dynamic_friction2] = "offroad_dynamic_friction2";
                names[onroad_rain_grip] = "onroad_rain_grip";
                names[offroad_rain_grip] = "offroad_rain_grip";
                names[offroad_rain_dynamic_friction2] = "offroad_rain_dynamic_friction2";
                names[edgeroad_grip] = "edgeroad_grip";
                names[edgeroad_dynamic_friction2] = "edgeroad_dynamic_friction2";
                names[onroad_spec] = "onroad_spec";
                names[offroad_spec] = "offroad_spec";
                names[onroadrain_spec] = "onroadrain_spec";
                names[offroadrain_spec] = "offroadrain_spec";
                names[road] = "road";
                names[hurdle] = "hurdle";
                names[break_power] = "break_power";
                names[offroad_penalty] = "offroad_penalty";
                // game_mode_no is registered next to the 490 to 499 run, but its value 480 lies
                // outside that run. KeyToString(480) returns "game_mode_no", and KeyToString(490)
                // returns "game_mode_stage".
                names[game_mode_no] = "game_mode_no";
                names[game_mode_stage] = "game_mode_stage";
                names[game_mode_league] = "game_mode_league";
                names[game_mode_cup] = "game_mode_cup";
                names[game_mode_special_mission] = "game_mode_special_mission";
                names[game_mode_clan_mission] = "game_mode_clan_mission";
                names[game_mode_clan_record] = "game_mode_clan_record";
                names[game_mode_clan_attack_match] = "game_mode_clan_attack_match";
                names[game_mode_clan_defence_match] = "game_mode_clan_defence_match";
                names[game_mode_expert_cup] = "game_mode_expert_cup";
                names[game_mode_casual_race] = "game_mode_casual_race";
                names[mission_count] = "mission_count";
                names[achieve_no] = "achieve_no";
                names[achieve_time_s] = "achieve_time_s";
                names[achieve_time_a] = "achieve_time_a";
                names[achieve_time_b] = "achieve_time_b";
                names[achieve_time_c] = "achieve_time_c";
                names[achieve_time_d] = "achieve_time_d";
                names[product_no] = "product_no";
                names[cost_no] = "cost_no";
                names[cost_count] = "cost_count";
                names[buy_no] = "buy_no";
                names[buy_count] = "buy_count";
                names[event_bonus_count] = "event_bonus_count";
                names[event_close_time] = "event_close_time";
                names[bonus_count] = "bonus_count";
                names[regular] = "regular";
                names[currency_price] = "currency_price";
                names[store_code] = "store_code";
                names[signature] = "signature";
                names[receipt] = "receipt";
                names[buy_status] = "buy_status";
                names[buy_name] = "buy_name";
                names[cup_no] = "cup_no";
                names[chance] = "chance";
                names[remain_chance] = "remain_chance";
                names[player_count] = "player_count";
                names[reward_factor1] = "reward_factor1";
                names[reward_factor2] = "reward_factor2";
                names[coin_factor1] = "coin_factor1";
                names[coin_factor2] = "coin_factor2";
                names[cup_cost] = "cup_cost";
                names[reward_count] = "reward_count";
                names[history_position] = "history_position";
                names[reward_time] = "reward_time";
                names[car_grade_limit] = "car_grade_limit";
                names[max_reward_count] = "max_reward_count";
                names[level_limit] = "level_limit";
                names[title_car_no] = "title_car_no";
                names[lineup_on] = "lineup_on";
                names[lineup_off] = "lineup_off";
                names[lineup_onrain] = "lineup_onrain";
                names[lineup_offrain] = "lineup_offrain";
                names[threshold] = "threshold";
                names[achieve_count] = "achieve_count";
                names[new_achieve_count] = "new_achieve_count";
                names[achieve_completed] = "achieve_completed";
                names[index] = "index";
                names[message_no] = "message_no";
                names[message_type_no] = "message_type_no";
                names[message_count] = "message_count";
                names[message_contents] = "message_contents";
                names[message_category_no] = "message_category_no";
                names[message_title] = "message_title";
                names[message_summary] = "message_summary";
                names[message_reply] = "message_reply";
                names[daily_quest_order] = "daily_quest_order";
                names[daily_quest_no] = "daily_quest_no";
                names[daily_quest_type] = "daily_quest_type";
                names[daily_quest_car] = "daily_quest_car";
                names[daily_quest_condition] = "daily_quest_condition";
                names[daily_quest_count] = "daily_quest_count";
                names[daily_quest_title] = "daily_quest_title";
                names[daily_quest_yyyymmdd] = "daily_quest_yyyymmdd";
                names[daily_quest_done] = "daily_quest_done";
                names[stage_no] = "stage_no";
                names[stage_type] = "stage_type";
                names[current_stage] = "current_stage";
                names[race_complete] = "race_complete";
                names[stage_reward_type] = "stage_reward_type";
                names[stage_gacha_point] = "stage_gacha_point";
                names[recommend_grade] = "recommend_grade";
                names[recommend_level] = "recommend_level";
                names[clan_mission_ratio] = "clan_mission_ratio";
                names[clan_mission_level] = "clan_mission_level";
                names[clan_join_remain_time] = "clan_join_remain_time";
                names[lack_of_sec] = "lack_of_sec";
                names[clan_mission_key] = "clan_mission_key";
                names[clan_mission_no] = "clan_mission_no";
                names[clan_joined_at] = "clan_joined_at";
                names[repeat_count] = "repeat_count";
                names[server_side_time] = "server_side_time";
                names[game_league_progress] = "game_league_progress";
                names[game_cup_progress] = "game_cup_progress";
                names[game_clan_progress] = "game_clan_progress";
                names[battery] = "battery";
                names[battery_charge_time] = "battery_charge_time";
                names[auto_play] = "auto_play";
                names[last_login_time] = "last_login_time";
                names[gold_car] = "gold_car";
                names[card_count] = "card_count";
                names[raw_card_no] = "raw_card_no";
                names[nitro_charge] = "nitro_charge";
                // The crew registrations mirror the declarations from 681 to 716, with nothing at
                // 687. As a trace, KeyToString(681) returns "crew_no", KeyToString(688) returns
                // "driver_no", and KeyToString(687) throws.
                names[crew_no] = "crew_no";
                names[crew_basis] = "crew_basis";
                names[scout_no] = "scout_no";
                names[crew_cost] = "crew_cost";
                names[crew_lv] = "crew_lv";
                names[crew_exp] = "crew_exp";
                names[driver_no] = "driver_no";
                names[mechanic_no] = "mechanic_no";
                names[engineer_no] = "engineer_no";
                names[manager_no] = "manager_no";
                names[crew_const_sum] = "crew_const_sum";
                names[scout_count] = "scout_count";
                names[bonus_item_no] = "bonus_item_no";
                names[bonus_item_count] = "bonus_item_count";
                names[scout_type] = "scout_type";
                names[crew_const] = "crew_const";
                names[crew_max_lv] = "crew_max_lv";
                names[raw_crew_no] = "raw_crew_no";
                names[split_bonus] = "split_bonus";
                names[tune_exp_bonus] = "tune_exp_bonus";
                names[tune_cost_bonus] = "tune_cost_bonus";
                names[break_bonus] = "break_bonus";
                names[card_sale_bonus] = "card_sale_bonus";
                names[reward_bonus] = "reward_bonus";
                names[team_bonus] = "team_bonus";
                names[sale_bonus] = "sale_bonus";
                names[gasoline_bonus] = "gasoline_bonus";
                names[team_skill_lv] = "team_skill_lv";
                names[team_skill_dur] = "team_skill_dur";
                names[team_skill_vol] = "team_skill_vol";
                names[driver_lv] = "driver_lv";
                names[mechanic_lv] = "mechanic_lv";
                names[engineer_lv] = "engineer_lv";
                names[manager_lv] = "manager_lv";
                names[veteran] = "veteran";
                names[car_grade] = "car_grade";
                names[car_max_gasoline] = "car_max_gasoline";
                names[consume_count] = "consume_count";
                names[car_gasoline] = "car_gasoline";
                names[gasoline_tank] = "gasoline_tank";
                names[clover] = "clover";
                names[with_clover] = "with_clover";
                names[server_key] = "server_key";
                names[slot_count] = "slot_count";
                names[session_key] = "session_key";
                names[bonus_prob] = "bonus_prob";
                names[today_count] = "today_count";
                names[mission_completed] = "mission_completed";
                names[bonus_max_count] = "bonus_max_count";
                names[crew_grade] = "crew_grade";
                names[crew_sell_basis] = "crew_sell_basis";
                names[lucky_point] = "lucky_point";
                names[coin_bonus_perc] = "coin_bonus_perc";
                names[daily_mission_no] = "daily_mission_no";
                names[daily_mission_count] = "daily_mission_count";
                names[daily_mission_reward] = "daily_mission_reward";
                names[daily_mission_type] = "daily_mission_type";
                names[daily_mission_stamp] = "daily_mission_stamp";
                names[display_pack] = "display_pack";
                names[monthly_pack_remain] = "monthly_pack_remain";
                names[tutorial] = "tutorial";
                names[ext_tutorial] = "ext_tutorial";
                names[gacha_tutorial] = "gacha_tutorial";
                names[exp_reward] = "exp_reward";
                names[week_day] = "week_day";
                names[tuning_event] = "tuning_event";
                names[gasoline_event] = "gasoline_event";
                names[swept] = "swept";
                names[block_state] = "block_state";
                names[block_reason] = "block_reason";
                names[league_type] = "league_type";
                names[league_progress] = "league_progress";
                names[last_class_no] = "last_class_no";
                names[league_reward_type] = "league_reward_type";
                names[league_daily_days] = "league_daily_days";
                names[league_daily_rank] = "league_daily_rank";
                names[league_req_type] = "league_req_type";
                names[game_const_table_ver] = "game_const_table_ver";
                names[game_const_table_chksum] = "game_const_table_chksum";
                names[game_const_table_reload_ver] = "game_const_table_reload_ver";
                names[road_spec] = "road_spec";
                names[car_brand] = "car_brand";
                names[collect_car] = "collect_car";
                names[open_lv] = "open_lv";
                names[gain_card] = "gain_card";
                names[index_no] = "index_no";
                names[point_acquire] = "point_acquire";
                names[coupon_code] = "coupon_code";
                names[retry_item_no] = "retry_item_no";
                names[retry_item_count] = "retry_item_count";
                names[retry_count] = "retry_count";
                names[invite_count] = "invite_count";
                names[enable_gift_count] = "enable_gift_count";
                names[enable_gift] = "enable_gift";
                names[invited_user] = "invited_user";
                names[season_no] = "season_no";
                names[point] = "point";
                names[record_no] = "record_no";
                names[race_win] = "race_win";
                names[race_win_count] = "race_win_count";
                names[race_lose_count] = "race_lose_count";
                names[evolve_base_count] = "evolve_base_count";
                names[with_evolve_item_no] = "with_evolve_item_no";
                names[uniq_prob] = "uniq_prob";
                names[kia_prob] = "kia_prob";
                names[choroq_prob] = "choroq_prob";
                names[uniq_boost_prob] = "uniq_boost_prob";
                names[kia_boost_prob] = "kia_boost_prob";
                names[choroq_boost_prob] = "choroq_boost_prob";
                names[with_compound_item_no] = "with_compound_item_no";
                names[invite_kakao] = "invite_kakao";
                names[invite_facebook] = "invite_facebook";
                names[invite_line] = "invite_line";
                names[invite_email] = "invite_email";
                names[invite_sms] = "invite_sms";
                names[invite_whatsapp] = "invite_whatsapp";
                names[invite_wechat] = "invite_wechat";
                names[expcard10000] = "expcard10000";
                names[expcard5000] = "expcard5000";
                names[expcard1000] = "expcard1000";
                names[expcard500] = "expcard500";
                names[expcard100] = "expcard100";
                // Both bounds of the card span are registered, so KeyToString(1000) returns
                // "card_start_no" and KeyToString(9999) returns "card_end_no". Values between them
                // resolve only where an expcard or joker_card constant exists, such as 2999 giving
                // "joker_card2".
                names[card_start_no] = "card_start_no";
                names[card_end_no] = "card_end_no";
                names[joker_card1] = "joker_card1";
                names[joker_card2] = "joker_card2";
                names[joker_card3] = "joker_card3";
                names[joker_card4] = "joker_card4";
                names[joker_card5] = "joker_card5";
                names[joker_card6] = "joker_card6";
                names[active_status] = "active_status";
                names[update_record] = "update_record";
                names[stage_complated] = "stage_complated";
                names[casual_race_completed] = "casual_race_completed";
                // clan_no is written at 15100, apart from the unbroken run from 15102 to 15145
                // that follows. KeyToString(15101) finds nothing and throws, while
                // KeyToString(15107) returns "clan_name".
                names[clan_no] = "clan_no";
                names[clan_public] = "clan_public";
                names[clan_aggresive] = "clan_aggresive";
                names[clan_point] = "clan_point";
                names[clan_grade] = "clan_grade";
                names[clan_limit_level] = "clan_limit_level";
                names[clan_name] = "clan_name";
                names[clan_rank] = "clan_rank";
                names[clan_welcome] = "clan_welcome";
                names[clan_authority] = "clan_authority";
                names[clan_win] = "clan_win";
                names[clan_draw] = "clan_draw";
                names[clan_lose] = "clan_lose";
                names[clan_daily_reward] = "clan_daily_reward";
                names[clan_forced_fire] = "clan_forced_fire";
                names[clan_rent_count] = "clan_rent_count";
                names[clan_max_rent_count] = "clan_max_rent_count";
                names[clan_rent_expire_in_sec] = "clan_rent_expire_in_sec";
                names[clan_rank_diff] = "clan_rank_diff";
                names[clan_winning_streak] = "clan_winning_streak";
                names[clan_season_status] = "clan_season_status";
                names[clan_season_status_expire_in_sec] = "clan_season_status_expire_in_sec";
                names[clan_entry_count] = "clan_entry_count";
                names[clan_match_season] = "clan_match_season";
                names[clan_match_result] = "clan_match_result";
                names[clan_match_point] = "clan_match_point";
                names[clan_player_win] = "clan_player_win";
                names[clan_player_lose] = "clan_player_lose";
                names[clan_match_revenge_point] = "clan_match_revenge_point";
                names[clan_member_count] = "clan_member_count";
                names[clan_entry_player] = "clan_entry_player";
                names[clan_point_diff] = "clan_point_diff";
                names[clan_latest_match_season] = "clan_latest_match_season";
                names[clan_visited_match_season] = "clan_visited_match_season";
                names[clan_newbie_count] = "clan_newbie_count";
                names[clan_member_list_last_visited_time] = "clan_member_list_last_visited_time";
                names[clan_board_exists] = "clan_board_exists";
                names[clan_join_request] = "clan_join_request";
                names[clan_join_request_cancel] = "clan_join_request_cancel";
                names[clan_join_requested_at] = "clan_join_requested_at";
                names[clan_mission_expire_in_sec] = "clan_mission_expire_in_sec";
                names[clan_breakup_in_sec] = "clan_breakup_in_sec";
                names[clan_mission_reward_target] = "clan_mission_reward_target";
                names[clan_join_request_deny] = "clan_join_request_deny";
                names[clan_join_request_count] = "clan_join_request_count";
                names[rent_player_no] = "rent_player_no";
                names[few_seasons_ago] = "few_seasons_ago";
                names[clan_mission_lose_count] = "clan_mission_lose_count";
                names[clan_mission_got_bonus_time] = "clan_mission_got_bonus_time";
                names[clan_mission_done] = "clan_mission_done";
                names[notice_max_user_activity_count] = "notice_max_user_activity_count";
                names[notice_message_no] = "notice_message_no";
                names[notice_message_priority] = "notice_message_priority";
                names[notice_message_expire_at] = "notice_message_expire_at";
                names[special_mission_count] = "special_mission_count";
                names[max_clan_mission_no] = "max_clan_mission_no";
                names[unread_message_count] = "unread_message_count";
                names[unread_achieve_count] = "unread_achieve_count";
                names[daily_login_reward] = "daily_login_reward";
                names[google_achieve_no] = "google_achieve_no";
                // lang_start writes 15301, and the lang_en line below replaces it at once because
                // both constants equal 15301. The dictionary keeps a single entry for that key,
                // which ends up holding "lang_en". Moving this line below the lang_en line would
                // flip the result to "lang_start".
                names[lang_start] = "lang_start";
                names[lang_en] = "lang_en";
                names[lang_kr] = "lang_kr";
                names[lang_jp] = "lang_jp";
                names[lang_zh_cn] = "lang_zh_cn";
                names[lang_fr] = "lang_fr";
                names[lang_de] = "lang_de";
                names[lang_it] = "lang_it";
                names[lang_es] = "lang_es";
                names[lang_zh_tw] = "lang_zh_tw";
                // lang_th writes 15310, and the lang_end line after it overwrites that entry with
                // "lang_end". So KeyToString(15310) returns "lang_end", and KeyToString never
                // yields "lang_th".
                names[lang_th] = "lang_th";
                names[lang_end] = "lang_end";
                names[exchange_ticket_normal3] = "exchange_ticket_normal3";
                names[exchange_ticket_normal4] = "exchange_ticket_normal4";
                names[exchange_ticket_normal5] = "exchange_ticket_normal5";
                names[exchange_ticket_normal6] = "exchange_ticket_normal6";
                names[exchange_ticket_kia4] = "exchange_ticket_kia4";
                names[exchange_ticket_kia5] = "exchange_ticket_kia5";
                names[exchange_ticket_kia6] = "exchange_ticket_kia6";
                names[exchange_ticket_choroq4] = "exchange_ticket_choroq4";
                names[exchange_ticket_choroq5] = "exchange_ticket_choroq5";
                names[exchange_ticket_choroq6] = "exchange_ticket_choroq6";
                names[stage_s_rank_trophy] = "stage_s_rank_trophy";
                names[stage_a_rank_trophy] = "stage_a_rank_trophy";
                names[stage_b_rank_trophy] = "stage_b_rank_trophy";
                names[stage_c_rank_exp] = "stage_c_rank_exp";
                names[stage_d_rank_exp] = "stage_d_rank_exp";
                names[mechanic_open_lv] = "mechanic_open_lv";
                names[engineer_open_lv] = "engineer_open_lv";
                names[manager_open_lv] = "manager_open_lv";
                names[review_page_open_lv] = "review_page_open_lv";
                names[monthly_trophy] = "monthly_trophy";
                names[gasoline_charge_vol] = "gasoline_charge_vol";
                names[gasoline_charge_cost] = "gasoline_charge_cost";
                names[gasoline_level_up_bonus] = "gasoline_level_up_bonus";
                names[gacha_continue_bonus] = "gacha_continue_bonus";
                names[league_race_coupon] = "league_race_coupon";
                names[clan_mission_bonus_time] = "clan_mission_bonus_time";
                names[nitro_charge_perc] = "nitro_charge_perc";
                names[mission_s_prob] = "mission_s_prob";
                names[mission_a_prob] = "mission_a_prob";
                names[mission_b_prob] = "mission_b_prob";
                names[mission_c_prob] = "mission_c_prob";
                names[mission_d_prob] = "mission_d_prob";
                names[mission_clover_prob] = "mission_clover_prob";
                names[two_compound51] = "two_compound51";
                names[three_compound51] = "three_compound51";
                names[unique_bonus5] = "unique_bonus5";
                names[equal_bonus51] = "equal_bonus51";
                names[two_compound1] = "two_compound1";
                names[three_compound1] = "three_compound1";
                names[three_compound2] = "three_compound2";
                names[unique_bonus] = "unique_bonus";
                names[equal_bonus1] = "equal_bonus1";
                names[equal_bonus2] = "equal_bonus2";
                names[two_compound_uniq_prob] = "two_compound_uniq_prob";
                names[three_compound_uniq_prob] = "three_compound_uniq_prob";
                names[compound_cost1] = "compound_cost1";
                names[compound_cost2] = "compound_cost2";
                names[compound_cost3] = "compound_cost3";
                names[compound_cost4] = "compound_cost4";
                names[compound_cost5] = "compound_cost5";
                names[league_open_lv] = "league_open_lv";
                names[cup_open_lv] = "cup_open_lv";
                names[clan_open_lv] = "clan_open_lv";
                names[point_acquire_limit] = "point_acquire_limit";
                names[coin_bonus] = "coin_bonus";
                names[battery_charge_term] = "battery_charge_term";
                names[battery_charge_max] = "battery_charge_max";
                names[league_rank_invalidate_term] = "league_rank_invalidate_term";
                names[league_world_rank_update_term] = "league_world_rank_update_term";
                names[mission_world_rank_update_term] = "mission_world_rank_update_term";
                names[stage_world_rank_update_term] = "stage_world_rank_update_term";
                names[max_gift_count] = "max_gift_count";
                names[max_invite_count] = "max_invite_count";
                names[invite_trophy_count] = "invite_trophy_count";
                names[casaul_race_adv] = "casaul_race_adv";
                names[evolve_base_count1] = "evolve_base_count1";
                names[evolve_base_count2] = "evolve_base_count2";
                names[evolve_base_count3] = "evolve_base_count3";
                names[evolve_base_count4] = "evolve_base_count4";
                names[evolve_base_count5] = "evolve_base_count5";
                names[evolve_coin_count1] = "evolve_coin_count1";
                names[evolve_coin_count2] = "evolve_coin_count2";
                names[evolve_coin_count3] = "evolve_coin_count3";
                names[evolve_coin_count4] = "evolve_coin_count4";
                names[evolve_coin_count5] = "evolve_coin_count5";
                names[casual_race_reward_no1] = "casual_race_reward_no1";
                names[casual_race_reward_no2] = "casual_race_reward_no2";
                names[casual_race_reward_no3] = "casual_race_reward_no3";
                names[casual_race_reward_count1] = "casual_race_reward_count1";
                names[casual_race_reward_count2] = "casual_race_reward_count2";
                names[casual_race_reward_count3] = "casual_race_reward_count3";
                names[product_start_no] = "product_start_no";
                names[product_end_no] = "product_end_no";
                names[nickname_cost] = "nickname_cost";
                // game_item_start_no and game_item_gold_ticket both equal 22601, so the next line
                // replaces this entry and KeyToString(22601) returns "game_item_gold_ticket".
                // Swapping the two lines would change that answer to "game_item_start_no".
                names[game_item_start_no] = "game_item_start_no";
                names[game_item_gold_ticket] = "game_item_gold_ticket";
                names[game_item_nitro_charger] = "game_item_nitro_charger";
                names[game_item_nitro_tank] = "game_item_nitro_tank";
                names[game_item_cheer] = "game_item_cheer";
                names[game_item_evolve_base] = "game_item_evolve_base";
                names[game_item_evolve_choroq] = "game_item_evolve_choroq";
                names[game_item_evolve_kia] = "game_item_evolve_kia";
                names[game_item_evolve_uniq] = "game_item_evolve_uniq";
                names[game_item_evolve_special] = "game_item_evolve_special";
                names[game_item_compound_base] = "game_item_compound_base";
                names[game_item_compound_choroq] = "game_item_compound_choroq";
                names[game_item_compound_kia] = "game_item_compound_kia";
                names[game_item_compound_uniq] = "game_item_compound_uniq";
                names[game_item_compound_special] = "game_item_compound_special";
                // game_item_end_no, 22699, has no shared value, so this entry is never overwritten
                // and KeyToString(22699) returns "game_item_end_no". The item values between 22626
                // and 22698 have no entry and throw.
                names[game_item_end_no] = "game_item_end_no";
                names[clan_make_cost_coin] = "clan_make_cost_coin";
                names[clan_max_player_count] = "clan_max_player_count";
                names[clan_max_submaster_count] = "clan_max_submaster_count";
                names[clan_max_attack_chance] = "clan_max_attack_chance";
                names[game_item_slot_cost] = "game_item_slot_cost";
                names[event_item_gacha4_joker3_kit] = "event_item_gacha4_joker3_kit";
                names[event_item_gacha4_joker4_kit] = "event_item_gacha4_joker4_kit";
                names[event_item_gacha4_joker5_kit] = "event_item_gacha4_joker5_kit";
                names[goods_event_item_range] = "goods_event_item_range";
                // After this last registration, names holds one entry for each distinct value
                // written by the lines above. It is therefore no longer empty, and the Count check
                // skips this block on every later call.
                names[event_trigger_no] = "event_trigger_no";
            }
            // Indexing rather than TryGetValue means an unregistered key ends the call with
            // KeyNotFoundException. On success the result is exactly the string stored during the
            // fill; for example, KeyToString(15107) returns "clan_name".
            return names[key];
        }
    }
}

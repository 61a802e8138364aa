/*
 * Numeric action codes grouped into bands: basic states below 100, gathering and crafting from
 * 1010, riding from 2010, emotes from 3000, entrance at 4000, combat from 5010, skill chant and
 * cast ranges, then a second band from 10000.
 */
namespace World
{
    /// <summary>
    /// Every member has an explicit value, so inserting or reordering members never shifts other
    /// codes; within a band, codes mostly step by 10 and leave unused numbers between neighbours.
    /// </summary>
    public enum ActionDefine
    {
        ACT_INIT = 0,                                 //初始状态
        ACT_STAND = 10,                             //站立
        ACT_WAIT_01 = 20,                          //闲待状态1
        ACT_WAIT_02 = 21,                          //闲待状态2
        ACT_WALK = 30,                               //走路状态
        ACT_RUN = 40,                                 //跑步状态
        ACT_RUN2 = 41,                                //跑步状态2
        ACT_RUN3 = 42,                                //跑步状态3
        ACT_JUMP = 50,                                 //跳跃
        ACT_SITDOWN = 60,                         //坐下
        ACT_HUNKER = 61,                            //蹲下
        ACT_STANDUP = 62,                         //站起
        ACT_PICKUP = 70,                               //捡东西
        ACT_CORPSE = 80,                              //尸体



        ACT_PROSPECT = 1010,                      //运送查矿
        ACT_PLANT = 1020,                           //播种
        ACT_TILL = 1030,                                  //耕种
        ACT_TRAP = 1040,                                //设陷阱
        ACT_MINE = 1050,                                  //挖矿
        ACT_LUNMBERING = 1060,                     //伐木
        ACT_COLLECT = 1070,                          //采集药草
        ACT_SKIN = 1080,                                  //剥皮
        ACT_SMELT = 1090,                              //熔炼
        ACT_POLISH = 1100,                              //研磨
        ACT_SPIN = 1110,                                    //纺织
        ACT_LEATHER = 1120,                          //皮革加工
        ACT_BLACKSMITH = 1130,                //锻造
        ACT_CARPENTER = 1140,                      //木工
        ACT_TAILOR = 1150,                               //裁缝
        ACT_CORDWAINER = 1160,                     //制鞋



        ACT_RIDESTAND = 2010,                       //坐骑站立
        ACT_RIDEWAIT_01 = 2020,                    //坐骑闲待状态1
        ACT_RIDEWAIT_02 = 2021,                    //坐骑闲待状态2
        ACT_RIDEWALK = 2030,                         //坐骑走路状态
        ACT_RIDERUN = 2040,                            //坐骑跑步状态
        ACT_RIDEON_01 = 2110,                         //上坐骑


        ACT_EMOVICTORY = 3000,                     //表情--胜利
        ACT_EMOCRY = 3001,                             //表情--哭
        ACT_EMOSIT = 3002,                                //表情--坐姿

        ACT_SHOW = 4000,                                   //登场
        ACT_BORN = 4001,                                     //出生

        ACT_COMBATREADY = 5010,                   //战斗准备状态
        ACT_COMBATREADY_02 = 5011,               //战斗准备状态

        ACT_NORMALATTACK_01 = 5020,              //普通攻击1
        ACT_NORMALATTACK_02 = 5021,              //普通攻击2
        ACT_NORMALATTACK_03 = 5022,              //普通攻击3

        ACT_DEATH = 5030,                                    //死亡
        ACT_STUN = 5040,                                             //被晕
        ACT_SLEEP = 5041,                                        //睡眠
        ACT_KNOCKDOWN = 5042,                             //失衡
        ACT_KNOCKDOWN_UP = 5043,                        //失衡起身
        ACT_WOUND = 5050,                                    //受伤

        /// <summary>
        /// ACT_SKILLCHANT_BEGIN and ACT_SKILLCHANT_END bound a range of 999 codes, 6001 through
        /// 6999, that the members do not list one by one.
        /// </summary>
        ACT_SKILLCHANT_BEGIN = 6001,             //技能咏唱 1-200

        ACT_SKILLCHANT_END = 6999,               //技能咏唱

        /// <summary>
        /// Cast codes likewise span 7001 through 7999, exactly 1000 above the matching chant range.
        /// </summary>
        ACT_SKILLCAST_BEGIN = 7001,                 //技能吟唱完毕 1-200

        ACT_SKILLCAST_END = 7999,                    //技能吟唱完成

        /// <summary>
        /// The second band mirrors the first at an offset of 10000: ACT_NORMALATTACK_01_U is 15020,
        /// which is ACT_BLEND_U_BEGIN at 10000 plus ACT_NORMALATTACK_01 at 5020.
        /// </summary>
        ACT_BLEND_U_BEGIN = 10000,                   //VWU开始的动作

        ACT_NORMALATTACK_01_U = 15020,            //VWU??1
        ACT_NORMALATTACK_02_U = 15021,            //VWU??2
        ACT_NORMALATTACK_03_U = 15022,            //VWU??3

        /// <summary>
        /// The offset holds here as well: 5050 plus 10000 gives 15050.
        /// </summary>
        ACT_WOUND_U = 15050,                               //VWU??

        /// <summary>
        /// The chant and cast ranges repeat shifted by 10000, so 6001 to 6999 becomes 16001 to
        /// 16999 and 7001 to 7999 becomes 17001 to 17999.
        /// </summary>
        ACT_SKILLCHANT_UP_BEGIN = 16001,         //技能咏唱 1-2000

        ACT_SKILLCHANT_UP_END = 16999,            //技能咏唱

        ACT_SKILLCAST_UP_BEGIN = 17001,              //技能吟唱完毕 1-2000

        ACT_SKILLCAST_UP_END = 17999                  //技能吟唱完成
    }

}

/*
 * Hands out day-unique serial numbers as year, two-digit month and two-digit day followed by a
 * counter of at least three digits. The counter is serialHighId * 100 + serialLowId: the low part
 * runs 0 to 99 in memory, and a new high block comes from the IdGenerate row named Serial, whose
 * BeginId is written back incremented, whenever the block is used up or the day changes. All state
 * is static and read and changed under one lock.
 */
using System;
using PersistenceLayer;
using Evmero.Syvitor.BusinessRules;
namespace Evmero.Syvitor.BusinessFacade
{
	/// <summary>
	/// UniqueSerialGenerator 为一全局唯一的序列号铸造机，它能返回一个当天唯一的序列号，
	/// 用于序列号标签的产生。
	/// 前八位表示当天的日期，后面至少三位表示当天的唯一的号码，号码是自动递增。
	/// </summary>
	public class UniqueSerialGenerator
	{
		/// <summary>
		/// -1 means no low number is left in the current block, which forces a reload on the next
		/// call.
		/// </summary>
		private static int serialLowId = - 1;

		private static int serialHighId = - 1;
        private static string dateOfDatabase;

		private const int SERIALNO_MAX_VALUE = 99;

		public UniqueSerialGenerator(){}


		/// <summary>
		/// 生成制造单唯一的序列号
		/// </summary>
		/// <returns>SerialNo</returns>
		public static string GetSerialNo()
		{   
            string date;
			lock(typeof(UniqueSerialGenerator)){
                // ToShortDateString depends on the current culture; the same format is compared
                // with the stored date and parsed back below.
                date = System.DateTime.Now.ToShortDateString();
				if( serialLowId < 0 || dateOfDatabase == "" || date != dateOfDatabase )//缓冲区还没有数据时
				{	
					//从数据库里取出缓存块数据
					IdGenerate id = new IdGenerate();
					id.TableName = "Serial";
					id.Retrieve();
                    dateOfDatabase = id.IdDate.ToShortDateString();
                    // First call on a new day: block 0 is used in memory and BeginId 1 is stored
                    // for the next reload, so serials restart at 000.
                    if (date != dateOfDatabase){
                        id.IdDate = System.DateTime.Now;  //更新为当天
                        dateOfDatabase = date;
                        id.BeginId = 1;                    //下一个高数位为1
                        serialHighId = 0;                 //高数位 为0
                        serialLowId = -1;                 //序列尾数基准位为-1
                    }else{
                        // Same day: this process takes the stored block and stores the next one,
                        // so each reload gets a block of its own.
                        serialHighId = id.BeginId;       //否则取出先前的值
                        id.BeginId += 1;
                    }  
					id.Save();				
				}
				
				serialLowId++;                    //序列尾数基准位自动增加
				int lowId = serialLowId;
				// After low number 99 the next call reloads, moving for example from serial 099 to
				// block 1, serial 100.
				if( serialLowId == SERIALNO_MAX_VALUE ){  //如果已经达到最大值99， 则从-1开始,下次取新的高数位；
					serialLowId = -1;                    
				}
		       
				DateTime d = Convert.ToDateTime( date );   //转化为DataTIme型
                string month, day;
                if (d.Month < 10) {
                    month = "0"+d.Month.ToString();
                } else {
                    month = d.Month.ToString();
                }
                if (d.Day < 10) {
                    day = "0"+d.Day.ToString();
                } else {
                    day = d.Day.ToString();
                }

                // High block 2 with low number 5 gives 205; values below 100 are padded to three
                // digits and larger ones simply grow longer.
                int serial = serialHighId * 100 + lowId;
                string serialText;
                if (serial < 10) {
                    serialText = "00"+ serial.ToString();
                } else if (serial < 100) {
                    serialText = "0"+ serial.ToString();
                } else
                    serialText = serial.ToString();
                return d.Year.ToString()+month+day+serialText;
            }
        }
    }
}

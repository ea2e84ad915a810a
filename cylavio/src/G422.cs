/*
 * Data holder that pairs a seat ID with a seat name, both strings.
 */
using System;

//json字符串解析类
namespace cylavio
{
    /**
     * 席位信息
     */
    public class G422
    {
        public String SEATID { get; set; }
        public String SEATNAME { get; set; }
    }
}

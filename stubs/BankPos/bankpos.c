/* 代替银行卡终端（设备）：src/frmSetBankCard.cs 的 BankPosPort 经串口（Set.Ini [Port] 中的 COMn）发一行请求、收一行应答。
 * 开一个伪终端，把从端的路径（/dev/pts/N）打印到标准输出，然后对每行请求答一行：
 *   请求：交易类型|金额(分,12位)|终端号|柜员|卡号|原参考号
 *   应答：应答码|信息|卡号|参考号|流水号|终端号，应答码 00 为交易成功
 * 它只签到（浦发机具的交易类型 1）；消费、充值、扫码支付、退货一律拒绝，不批准任何交易。
 * 编译（pos.sh）：gcc -o bin/bankpos bankpos.c */
#define _GNU_SOURCE
#include <fcntl.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <termios.h>
#include <unistd.h>

int main(void)
{
    int fd = posix_openpt(O_RDWR | O_NOCTTY);
    if (fd < 0 || grantpt(fd) || unlockpt(fd)) { perror("posix_openpt"); return 1; }
    int slave = open(ptsname(fd), O_RDWR | O_NOCTTY);  /* 自己也开着从端：程序每次交易后关端口，主端不会因此读错 */
    struct termios t;
    tcgetattr(slave, &t);
    cfmakeraw(&t);                                      /* 原样收发，不回显，不转换回车换行 */
    tcsetattr(slave, TCSANOW, &t);
    printf("%s\n", ptsname(fd));
    fflush(stdout);
    char c, type[8] = "";                              /* 只看行首的交易类型 */
    size_t n = 0;
    while (read(fd, &c, 1) > 0)
    {
        if (c != '\n') { if (n < sizeof type - 1) type[n++] = c; continue; }
        type[n] = 0;
        n = 0;
        const char *reply = strncmp(type, "1|", 2) == 0 ? "00|签到成功||||\r\n"
            : "05|交易被拒绝：银行卡终端代替程序不批准任何交易\r\n";
        if (write(fd, reply, strlen(reply)) < 0) return 1;
    }
    return 0;
}

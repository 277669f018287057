#!/usr/bin/env bash
# 收银程序的安装、编译、测试与启动。
#   bash pos.sh test    安装缺少的软件，编译全部项目，在 Xvfb 下用 Mono 运行测试
#   bash pos.sh start   编译并启动本机的 SQL Server 代替程序、总部服务代替程序、银行卡终端代替程序和收银程序
set -euo pipefail
cd "$(dirname "$0")"
root=$(pwd)
export MONO_IOMAP=all

install_missing() {
    local missing=()
    for p in mono-complete xvfb xauth fonts-wqy-microhei gcc; do
        dpkg -s "$p" >/dev/null 2>&1 || missing+=("$p")
    done
    if [ ${#missing[@]} -gt 0 ]; then
        apt-get update -qq
        DEBIAN_FRONTEND=noninteractive apt-get install -y -qq "${missing[@]}" >/dev/null
    fi
}

build() {
    mkdir -p stubs/mwrf32/bin && gcc -shared -fPIC -O2 -o stubs/mwrf32/bin/libmwrf32.so stubs/mwrf32/mwrf32.c -ldl
    mkdir -p stubs/BankPos/bin && gcc -O2 -o stubs/BankPos/bin/bankpos stubs/BankPos/bankpos.c
    dotnet build src/POS.csproj -c Release -nologo -v q
    for p in stubs/*/*.csproj; do
        dotnet build "$p" -c Release -nologo -v q
    done
    dotnet build tests/POS.Tests/POS.Tests.csproj -c Release -nologo -v q
}

run_tests() {
    local packages=$(dotnet nuget locals global-packages -l | sed 's/^global-packages: *//')
    local xunit="$packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
    local log=$(mktemp)
    local rc=0
    xvfb-run -a mono "$xunit" tests/POS.Tests/bin/Release/net48/POS.Tests.dll -noshadow 2>&1 | tee "$log" || rc=$?
    # 以通用格式给出结果：N passed, N failed
    awk -F'[:,]' '/Total:/ {t=$2+0; e=$4+0; f=$6+0; s=$8+0; printf "%d passed, %d failed, %d skipped\n", t-e-f-s, e+f, s}' "$log" | tail -1
    rm -f "$log"
    return $rc
}

start() {
    local bin=src/bin/Release/net48
    mkdir -p out/data out/headoffice "$bin/Data" "$bin/Temp"
    local sqlserver=stubs/SqlServer/bin/Release/net10.0/SqlServer.dll
    [ -f out/data/POS.db ] || dotnet "$sqlserver" --load out/data POS db/POS.sql
    dotnet "$sqlserver" 14330 out/data &
    dotnet stubs/POSWebService/bin/Release/net10.0/POSWebService.dll 18080 out/headoffice &
    stubs/BankPos/bin/bankpos > out/bankpos.pts &
    trap 'kill $(jobs -p) 2>/dev/null' EXIT
    [ -f "$bin/Set.Ini" ] || \
    printf '[Local]\r\nSQLServer=127.0.0.1,14330\r\nLogID=sa\r\nLogPsw=sa\r\nDB=POS\r\nUserID=001\r\nUserCorp=\r\nNetStatus=0\r\n[Remote]\r\nServer=127.0.0.1\r\nTimeSeq=5\r\nSuperUser=8888\r\nSuperPsw=8888\r\n' > "$bin/Set.Ini"
    sleep 3
    # 银行卡终端（参数的机具端口 COM1）指到银行卡终端代替程序的伪终端，每次启动重写
    grep -q '^\[Port\]' "$bin/Set.Ini" || printf '[Port]\r\n' >> "$bin/Set.Ini"
    sed -i "/^COM1=/d;/^\[Port\]/a COM1=$(cat out/bankpos.pts)\r" "$bin/Set.Ini"
    cd "$bin"
    if [ -n "${DISPLAY:-}" ]; then mono POS.exe; else xvfb-run -a mono POS.exe; fi
}

case "${1:-}" in
    test) install_missing; build; run_tests ;;
    start) install_missing; build; start ;;
    *) echo "用法: bash pos.sh test|start" >&2; exit 2 ;;
esac
